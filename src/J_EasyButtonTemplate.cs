/*
 * Empty MonoBehaviour: it has no fields, and its Main method does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class J_EasyButtonTemplate : MonoBehaviour
{
	public new virtual void Main()
	{
	}
}
