/*
 * Component holding a serialized list of name and value string pairs.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetBundle_NameValuePairs : MonoBehaviour
{
	[SerializeField]
	public List<AssetBundle_NameValuePair> nameValuePairs;
}
