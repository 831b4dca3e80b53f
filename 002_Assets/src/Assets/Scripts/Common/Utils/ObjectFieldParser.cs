/*
 * Turns a name-to-Type map into two option lists: object names, and the field names of the chosen
 * type. It also looks names back up as list indexes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ObjectFieldParser
{
	private Dictionary<string, Type> objectTypes;

	protected string[] _objectOptions;
	protected string[] _fieldOptions;

	public ObjectFieldParser(Dictionary<string, Type> types)
	{
		this.objectTypes = types;
		init ();
	}

	public string[] objectOptions {
		get { return _objectOptions; }
	}

	public string[] fieldOptions {
		get { return _fieldOptions; }
	}

	private void init()
	{
		_objectOptions = new string[objectTypes.Count];
		int i = 0;
		foreach (string str in objectTypes.Keys) {
			_objectOptions[i] = str;
			++i;
		}
	}

	public void refreshFieldOptions(int objectIndex)
	{
		// Must run before fieldNameToIndex, which otherwise meets a null array. objectIndex
		// indexes objectOptions, whose order follows the dictionary's key enumeration.
		_fieldOptions = VELNELIXClassMapper.GetClassFields(objectTypes[objectOptions[objectIndex]]).ToArray();
	}

	public int objectNameToIndex(string objectName)
	{
		for(int i = 0; i < objectOptions.Length; ++i) {
			if(objectOptions[i] == objectName) {
				return i;
			}
		}
		// A missing name yields 0, the same result as a match on the first entry.
		return 0;
	}

	public int fieldNameToIndex(string fieldName)
	{
		for(int i = 0; i < fieldOptions.Length; ++i) {
			if(fieldOptions[i] == fieldName) {
				return i;
			}
		}
		return 0;
	}
}
