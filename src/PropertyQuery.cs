/*
 * Reads and writes values on objects by a dot-separated member path using reflection, and copies
 * an object's public members. GetPropValue walks each part of the path, takes a public field
 * before a property, and returns null when a member is missing or a step reaches null; the generic
 * overload casts that result. SetPropValue walks all but the last part the same way, allowing an
 * optional [n] index on each part, then sets the last member. CreateShallowCopy builds a new
 * instance and copies every public property and field value into it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

public static class PropertyQuery
{
	public static object GetPropValue(object obj, string name)
	{
		// For example, "a.b" reads member a of obj, then member b of that value.
		foreach (string part in name.Split('.'))
		{
			if (obj == null) 
			{ 
				return null; 
			}
			
			Type type = obj.GetType();
			FieldInfo field = type.GetField(part);
			if (field != null)
			{
				// A field match takes the field value and carries on with the next path part.
				obj = field.GetValue(obj);
				continue;
			}
	
			PropertyInfo info = type.GetProperty(part);
			if (info == null) 
			{
				return null; 
			}
			
			obj = info.GetValue(obj, null);
		}
		return obj;
	}

	public static T GetPropValue<T>(object obj, string name)
	{
		object retval = GetPropValue(obj, name);
		if (retval == null) 
		{ 
			return default(T); 
		}
		
		// throws InvalidCastException if types are incompatible
		return (T) retval;
	}
	
	public static void SetPropValue(object obj, string path, object val)
	{
		string[] dotSplit = path.Split('.');
		// The string form is taken up front because plain field assignments convert from it, so
		// val must be non-null.
		string valStr = val.ToString ();
		for (int i = 0; i < dotSplit.Length; i++)
		{
			string toset = dotSplit[i];
			
			string index = null;
			int indInt = 0;
			Type type = obj.GetType ();
			FieldInfo field = null;
			PropertyInfo info = null;
			// For "items[2]" the member name is "items" and indInt is 2, and the text between the
			// brackets must parse as an integer or Convert throws.
			if(toset.Contains("[")){
				string prePull = toset.Substring(0, toset.IndexOf('['));
				index = toset.Substring (toset.IndexOf ('[')+1, toset.IndexOf(']')-toset.IndexOf ('[')-1);
				indInt = Convert.ToInt32 (index);
				info = type.GetProperty (prePull);
				field = type.GetField (prePull);
			}
			else{
				info = type.GetProperty (toset);
				field = type.GetField (toset);
			}

			// An unknown member name ends the walk quietly with nothing set.
			if (info == null && field == null) return;

			// Every part before the last moves obj into the member's value, then into the indexed
			// element when the part has an index.
			if (i < dotSplit.Length-1) {
				if(info != null) obj = info.GetValue (obj, null);
				if(field != null) obj = field.GetValue (obj);
				if(obj == null){
					Debug.LogError ("SetPropValue: Could not find object for property/field for " + toset);
					return;
				}
				
				if(index != null){
					// Element lookup tries an array, then a list, then an indexed property, in
					// that order.
					if(obj is Array) obj = ((Array)obj).GetValue (indInt);
					else if(obj is IList) obj = ((IList)obj) [indInt];
					else if(info != null) obj = info.GetValue (obj, new object [] {indInt});
					else { Debug.LogError ("SetPropValue: Could not cast '" + toset + "' to IList"); return; }
				}
			} else {
				// On the last part, an index sets an element of the collection the member holds,
				// storing val as given with no conversion.
				if(index != null){
					if(info != null) obj = info.GetValue(obj, null);
					if(field != null) obj = field.GetValue(obj);
					if(obj == null){
						Debug.LogError ("SetPropValue: Could not find object for property/field for " + toset);
						return;
					}

					if(obj is Array) ((Array)obj).SetValue(val, indInt);
					else if(obj is IList) ((IList)obj) [indInt] = val;
					else if(info != null) info.SetValue (obj, val, new object []{indInt});
					else { Debug.LogError ("SetPropValue: Could not cast '" + toset + "' to IList"); return; }

				}else if(info != null){
						// A property is set with val unconverted, so its runtime type must already
						// fit the property.
						if(info.CanWrite){
							info.SetValue(obj, val, null);
						}
						else{
							Debug.LogError ("SetPropValue: Property is not writable for " + toset);
							return;
						}
					}
					else {	
						// A field gets val's string converted through the field type's
						// TypeConverter, so "5" can fill an int field.
						field.SetValue(obj, TypeDescriptor.GetConverter (field.FieldType).ConvertFrom(valStr));	
					}
				}
			}
		}

	public static object CreateShallowCopy(object objOrig) {
		Type t = objOrig.GetType();
		// Activator.CreateInstance needs a public parameterless constructor on the runtime type.
		object objCopy = Activator.CreateInstance(t);
		PropertyInfo[] pis = objOrig.GetType().GetProperties();

		foreach(var pi in pis) {
			var pr = objCopy.GetType().GetProperty(pi.Name);
			// Values are copied by reference, so reference-type members end up shared between the
			// original and the copy.
			pr.SetValue(objCopy, pi.GetValue(objOrig, null), null);
		}

		var fis = objOrig.GetType().GetFields();

		foreach(var fi in fis) {
			var fr = objCopy.GetType().GetField(fi.Name);
			fr.SetValue(objCopy, fi.GetValue(objOrig));
		}

		return objCopy;
	}
}
