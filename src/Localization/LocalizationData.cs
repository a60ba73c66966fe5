/*
 * Serializable container for an array of localized key and value string pairs.
 */
using System;
using UnityEngine;

namespace Localization
{
	[Serializable]
	public class LocalizationData
	{
		public LocalizationItem[] items;
	}

	[Serializable]
	public class LocalizationItem
	{
		public string key;
		public string value;
	}
}
