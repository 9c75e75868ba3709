/*
 * Lists the three hero skins, nested inside the EnumSkinPlayer class.
 */
using UnityEngine;

public class EnumSkinPlayer 
{
	public enum SkinPlayer
	{
		Light,
		Grey,
		Dark
	}
}
