/*
 * Holds MAXLEVEL, a shared string whose value is its own name.
 */
using UnityEngine;

public class Constant : MonoBehaviour 
{
	public static string MAXLEVEL = "MAXLEVEL";
}
