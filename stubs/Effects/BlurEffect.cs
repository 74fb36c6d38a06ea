// Stand-in for the BlurEffect camera image effect: a component only switched on and off, draws nothing.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
