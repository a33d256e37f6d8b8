/*
 * Serializable name and value string pair, editable as a list entry in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class AssetBundle_NameValuePair
{
	[SerializeField]
	public string name;

	[SerializeField]
	public string value;
}
