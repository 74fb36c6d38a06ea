using UnityEngine;

/// <summary>
/// The archer's arrow in scrolling levels. It flies as Arrow does; Arrow already keeps player
/// attacks from knocking it down there.
/// </summary>
public class ArrowScrolling : Arrow {
}
