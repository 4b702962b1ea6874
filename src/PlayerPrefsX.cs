/*
 * Stores arrays and vectors in PlayerPrefs as single strings and reads them back. Bool, int and
 * float arrays are joined with '|', string arrays with a newline or a chosen separator, and
 * Vector3 goes through the float array form. Readers return an empty array for a missing key. The
 * overloads with defaults build an array of defaultSize filled with defaultValue only when the key
 * is absent; a stored array keeps its own length.
 */
using UnityEngine;
using System;
using System.Text;

public static class PlayerPrefsX
{
	public static bool SetVector3( string key , Vector3 vector )
	{
		return SetFloatArray( key , new float[] { vector.x , vector.y , vector.z } );
	}
	
	public static Vector3 GetVector3( string key )
	{
		float[] floatArray = GetFloatArray( key );
		
		// A missing key gives an empty array, so this returns zero in that case too.
		if( floatArray.Length < 3 ) 
			return Vector3.zero;
		
		return new Vector3( floatArray[0] , floatArray[1] , floatArray[2] );
	}
	
	public static bool SetBoolArray( string key , params bool[] boolArray )
	{
		// An empty array writes nothing and returns false, so the key keeps any earlier value.
		if ( boolArray.Length == 0 ) 
			return false;
		
		StringBuilder boolBuilder = new StringBuilder();
		for ( int i = 0 ; i < boolArray.Length - 1 ; ++i ) 
			boolBuilder.Append( boolArray[i] ).Append("|");
		// The last element is appended after the loop, so there is no trailing separator: true,
		// false is stored as "True|False", which Convert.ToBoolean reads back.
		boolBuilder.Append( boolArray[ boolArray.Length - 1 ] );
		
		// Any exception from PlayerPrefs.SetString becomes a false return instead of propagating.
		try 
		{ PlayerPrefs.SetString( key , boolBuilder.ToString() ); }
		catch ( Exception ) { return false; }
		
		return true;
	}
	
	public static bool[] GetBoolArray( string key )
	{
		if ( PlayerPrefs.HasKey( key ) )
		{
			// Each piece must parse as a boolean, or Convert.ToBoolean throws.
			string[] stringArray = PlayerPrefs.GetString(key).Split( new char[] {"|"[0]} );
			
			bool[] boolArray = new bool[ stringArray.Length ];
			
			for ( int i = 0 ; i < stringArray.Length ; ++i ) 
				boolArray[i] = Convert.ToBoolean( stringArray[i] );
			
			return boolArray;
		}
		
		return new bool[]{};
	}
	
	public static bool[] GetBoolArray( string key, bool defaultValue, int defaultSize )
	{
		if ( PlayerPrefs.HasKey( key ) )
			return GetBoolArray( key );
		
		bool[] boolArray = new bool[ defaultSize ];
		
		for ( int i = 0 ; i < defaultSize ; i++ ) 
			boolArray[i] = defaultValue;
		
		return boolArray;
	}
	
////////////////////////////////////////////////////////////////////////////////
	
	public static bool SetIntArray( string key , params int[] intArray )
	{
		if ( intArray.Length == 0 ) 
			return false;
		
		StringBuilder intBuilder = new StringBuilder();
		for ( int i = 0 ; i < intArray.Length - 1 ; ++i ) 
			intBuilder.Append( intArray[i] ).Append("|");
		// The elements 1, 2, 3 are stored as "1|2|3".
		intBuilder.Append( intArray[ intArray.Length - 1 ] );
		
		try 
		{ PlayerPrefs.SetString( key , intBuilder.ToString() ); }
		catch ( Exception ) { return false; }
		
		return true;
	}
	
	public static int[] GetIntArray( string key )
	{
		if ( PlayerPrefs.HasKey( key ) )
		{
			string[] stringArray = PlayerPrefs.GetString(key).Split( new char[] {"|"[0]} );
			
			int[] intArray = new int[ stringArray.Length ];
			
			for ( int i = 0 ; i < stringArray.Length ; ++i ) 
				intArray[i] = Convert.ToInt32( stringArray[i] );
			
			return intArray;
		}
		
		return new int[]{};
	}
	
	public static int[] GetIntArray( string key, int defaultValue, int defaultSize )
	{
		// A stored value wins regardless of defaultSize: a stored "1|2" with defaultSize 5 returns
		// two elements.
		if ( PlayerPrefs.HasKey( key ) )
			return GetIntArray( key );
		
		int[] intArray = new int[ defaultSize ];
		
		for ( int i = 0 ; i < defaultSize ; i++ ) 
			intArray[i] = defaultValue;
		
		return intArray;
	}
	
////////////////////////////////////////////////////////////////////////////////
	
	public static bool SetFloatArray( string key , params float[] floatArray )
	{
		if ( floatArray.Length == 0 ) 
			return false;
		
		// Appending a float and Convert.ToSingle both use the current culture, so a value saved
		// under one culture may not read back under another.
		StringBuilder floatBuilder = new StringBuilder();
		for ( int i = 0 ; i < floatArray.Length - 1 ; ++i ) 
			floatBuilder.Append( floatArray[i] ).Append("|");
		floatBuilder.Append( floatArray[ floatArray.Length - 1 ] );
		
		try 
		{ PlayerPrefs.SetString( key , floatBuilder.ToString() ); }
		catch ( Exception ) { return false; }
		
		return true;
	}
	
	public static float[] GetFloatArray( string key )
	{
		if ( PlayerPrefs.HasKey( key ) )
		{
			string[] stringArray = PlayerPrefs.GetString(key).Split( new char[] {"|"[0]} );
			
			float[] floatArray = new float[ stringArray.Length ];
			
			for ( int i = 0 ; i < stringArray.Length ; ++i ) 
				floatArray[i] = Convert.ToSingle( stringArray[i] );
			
			return floatArray;
		}
		
		return new float[]{};
	}
	
	public static float[] GetFloatArray( string key, float defaultValue, int defaultSize )
	{
		if ( PlayerPrefs.HasKey( key ) )
			return GetFloatArray( key );
		
		float[] floatArray = new float[ defaultSize ];
		
		for ( int i = 0 ; i < defaultSize ; i++ ) 
			floatArray[i] = defaultValue;
		
		return floatArray;
	}
	
////////////////////////////////////////////////////////////////////////////////
	
	public static bool SetStringArray( string key , char separator , params string[] stringArray )
	{
		if ( stringArray.Length == 0 ) 
			return false;
		
		// Elements that contain the separator come back split into more elements.
		try 
		{ PlayerPrefs.SetString( key , string.Join( separator.ToString() , stringArray ) ); }
		catch ( Exception ) { return false; }
		
		return true;
	}
	
	public static bool SetStringArray( string key , params string[] stringArray )
	{
		// The default separator is a newline, matching the readers that take no separator
		// argument.
		if ( SetStringArray( key , '\n' , stringArray ) == false ) 
			return false;
		
		return true;
	}
	
	public static string[] GetStringArray( string key , char separator )
	{
		if ( PlayerPrefs.HasKey( key ) )
			return PlayerPrefs.GetString( key ).Split( separator );
		
		return new string[]{};
	}
	
	public static string[] GetStringArray( string key )
	{
		if ( PlayerPrefs.HasKey( key ) )
			return PlayerPrefs.GetString( key ).Split('\n');
		
		return new string[]{};
	}
	
	public static string[] GetStringArray( string key, char separator, string defaultValue, int defaultSize )
	{
		if ( PlayerPrefs.HasKey( key ) )
			return PlayerPrefs.GetString( key ).Split( separator );
		
		string[] stringArray = new string[ defaultSize ];
		
		for ( int i = 0 ; i < defaultSize ; i++ ) 
			stringArray[i] = defaultValue;
		
		return stringArray;
	}
	
	public static string[] GetStringArray( string key , string defaultValue, int defaultSize )
	{
		return GetStringArray( key , '\n' , defaultValue , defaultSize );
	}
}
