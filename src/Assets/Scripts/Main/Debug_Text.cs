/*
 * Registers its GameObject in CGlobal.Debug_Text on Start.
 */
using UnityEngine;

public class Debug_Text : MonoBehaviour
{
	void Start()
	{
		CGlobal.Debug_Text = gameObject;
	}
}
