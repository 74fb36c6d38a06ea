/*
 * Loads the enemy, book and tutor data assets from Resources on Awake and serves entries by id.
 * Each asset is copied with Instantiate, so runtime changes affect the copy rather than the loaded
 * asset. The enemy and book copies then run CheckIntegrity. The getters index straight into the
 * copies, so an out-of-range id throws.
 */
using UnityEngine;

public class EyeDataManager : MonoBehaviour {

	public EnemyData enemyData;
	public BookData bookData;		//	书数据库
	public TutorData tutorData;		//	提示数据库
	
	static EyeDataManager s_Instance = null;
	public EyeDataManager()
	{
		s_Instance = this;
	}
	
	static string dir_enemy = "GameData/EnemyData";
	static string dir_book = "GameData/BookData";
	static string dir_tutor = "GameData/TutorData";
	
	void Awake()
	{
		Init();
	}
	
	public void Init()
	{
		// Resources.Load returns null for a missing asset, and the Instantiate after it then
		// fails.
		EnemyData loadEnemyData = (EnemyData)Resources.Load (dir_enemy, typeof(EnemyData));
		enemyData = (EnemyData)Instantiate (loadEnemyData);
		enemyData.CheckIntegrity ();

		BookData loadBookData = (BookData)Resources.Load (dir_book, typeof(BookData));
		bookData = (BookData)Instantiate (loadBookData);
		bookData.CheckIntegrity ();
		
		TutorData loadTutorData = (TutorData)Resources.Load (dir_tutor, typeof(TutorData));
		tutorData = (TutorData)Instantiate (loadTutorData);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public EnemyStat GetEnemyStat(int id)
	{
		return enemyData.enemys[id];
	}

	public Book GetBookInfo(int id)
	{
		return bookData.books [id];
	}
	
	public Tutor GetTutorInfo(int id)
	{
		return tutorData.tutors [id];
	}

	public static EyeDataManager Instance
	{
		get{return s_Instance;}
	}
}
