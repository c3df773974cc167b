using UnityEngine;

/// <summary>
/// Marks the scanner object that computerTerminalScaner refers to; it holds no logic of its own.
/// </summary>
public class Scan : MonoBehaviour {

}
