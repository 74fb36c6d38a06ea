/*
 * Collects Unity log output while the component is enabled. OnEnable registers HandleLog as the
 * application's log callback, and each call wraps the message, stack trace and log type in an
 * entry and adds it to a queue. OnDisable clears the callback. Start caches the PlayMaker FSM on
 * the same object and resets the state counter. OnActivate copies its argument into the collapse
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Console : MonoBehaviour {

    private PlayMakerFSM fsm;


    /// <summary>
    /// Entries are added in arrival order by HandleLog, so a dequeue yields the oldest log first.
    /// </summary>
    private Queue<ConsoleMessage> entries = new Queue<ConsoleMessage>();
    struct ConsoleMessage
    {
        public readonly string message;
        public readonly string stackTrace;
        public readonly LogType type;
        public ConsoleMessage(string message, string stackTrace, LogType type)
        {
            this.message = message;
            this.stackTrace = stackTrace;
            this.type = type;
        }
    }
    public UITextList textList;

    bool collapse;

    void OnEnable()
    {

        Application.RegisterLogCallback(HandleLog);
    }

    void OnDisable()
    {
        // Passing null clears the registration, so log messages stop reaching this component once
        // it is disabled.
        Application.RegisterLogCallback(null);
    }

    void OnActivate(bool isActive)
    {
        if (isActive) 
        {
            collapse = true;
        }
        else
        {
            collapse = false;
        }
    }

	void Awake () {
	
	}

    void Start()
    {
        fsm = GetComponent<PlayMakerFSM>();
        // Only searches the children when no list was assigned in the inspector.
        if (textList == null)
        {
            textList = GetComponentInChildren<UITextList>();
        }
        state = 0;
    }


	// Update is called once per frame
	void Update () {
	    
	}

    private int state;

    /// <summary>
    /// Callback to log system's HandleLog function that queues the specified entry to the log.
    /// </summary>
    /// <param name="message">Entry message.</param>
    /// <param name="stackTrace">Stack trace.</param>
    /// <param name="type">Entry type.</param>
    void HandleLog(string message, string stackTrace, LogType type)
    {
        ConsoleMessage entry = new ConsoleMessage(message, stackTrace, type);
        entries.Enqueue(entry);
    }

}
