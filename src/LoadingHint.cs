/*
 * Serializable holder for one loading hint's text per language.
 */
using UnityEngine;

[System.Serializable]
public class LoadingHint
{
	[Multilingual ("W_H")]
	public string[] hint;
}
