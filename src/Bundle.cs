/*
 * Wraps a string-keyed dictionary of boxed values and reads them back through typed getters that
 * cast them without converting them.
 */
using System;
using System.Collections.Generic;


	public class Bundle
	{
	
		private Dictionary<string, System.Object> bundles;


		public Bundle ()
		{
			bundles = new Dictionary<string, System.Object>();
		}

		public Bundle (string key, System.Object value)
		{
			bundles = new Dictionary<string, System.Object>();
			bundles.Add(key, value);

		}

		/// <summary>
		/// Add throws ArgumentException when the key is already present, and so does the
		/// two-argument constructor on a second call with its key.
		/// </summary>
		public void addKey(string key, System.Object value)
		{
			bundles.Add(key, value);
		}

		public bool getValueBool(string key)
		{
			return (bool)bundles[key];
		}

	public int getValueInt(string key)
		{
			return (int)bundles[key];
		}

		public string getValueStr(string key)
		{
			return (string)bundles[key];
		}

		public float getValueFlioat(string key)
		{
			// Unboxing needs the exact type, so an int 3 stored here throws InvalidCastException
			// instead of giving 3f; every getter throws KeyNotFoundException for a missing key.
			return (float)bundles[key];
		}

		public System.Object getValueObject(string key)
		{
			return bundles[key];
		}

		public bool IsContainKey(string key)
		{
			return bundles.ContainsKey(key);
		}
	}
