using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class for parsing string URL formatted data passed from the webview for actionscript callbacks.
/// INPUT:
/// This class expects a well formed URL, such as:
/// 		urlscheme?param1=value1&param2&value2
/// Ex.
/// 		wog:navigateto?destination=mission&destinationtype=scene
/// 
/// OUTPUT:
/// This class gives you an action, and some parameters and values:
/// 		action =  navigate to
/// Parameters:
/// 		destination=mission
/// 		destinationtype=scene
///  
/// </summary>

public class GameUrlParser
{
	private string url;
	private bool isValid;
	private Uri uri;
	
	/// action, ie. NavigateTo
	private string action;
	/// Dictionary of parameters and their values
	private Dictionary<string, string> parametersAndValues;
	/// a list of the parameters
	private List<string> parameters;
	/// a list of the values
	private List<string> values;
	
	
	// CONSTRUCTORS
	// -------------
	public GameUrlParser(string url) 
	{
		// map of parameters and values
		parametersAndValues = new Dictionary<string, string>();
		parameters = new List<string>();
		values =  new List<string>();
		
		// set valid flag to false
		isValid = false;
		
		// cache the url
		this.url = url;
		
		// invoke the Uri object to parse the url
		uri = new Uri(url);		
		
		// it's valid if the Uri has an original string, ie. it was well formed
		isValid = uri.IsWellFormedOriginalString();
		
		// if valid, extract the components from the uri
		if (isValid) {
			ExtractComponents();
		}
		
	}
	
	// METHODS
	// --------
	
	/// <summary>
	/// Determines whether this instance is valid.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
	/// </returns>
	public bool IsValid() 
	{
		return isValid;			
	}
	
	
	/// <summary>
	/// Gets the action from the parsed URL.
	/// </summary>
	/// <returns>
	/// The action.
	/// </returns>
	public string GetAction() 
	{
		return action;
	}
	
	
	/// <summary>
	/// Returns the parameter-value mappings for all the parameters passed via URL.
	/// </summary>
	/// <returns>
	/// The all parameters and values.
	/// </returns>
	public Dictionary<string, string> GetAllParametersAndValues() 
	{
		return parametersAndValues;
	}
	
	/// <summary>
	/// Returns a list of parameters extracted from the URL.
	/// </summary>
	/// <returns>
	/// The parameters.
	/// </returns>
	public List<string> GetParameters() {
		return parameters;
	}
	
	/// <summary>
	/// Returns a list of values extracted from the URL.
	/// </summary>
	/// <returns>
	/// The values.
	/// </returns>
	public List<string> GetValues() {
		return values;
	}
	
	
	
	
	/// <summary>
	/// Determines whether this instance has the specified parameter.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance has parameter the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='parameter'>
	/// If set to <c>true</c> parameter.
	/// </param>
	public bool HasParameter(string parameter) 
	{
		if (!parametersAndValues.ContainsKey(parameter))
			return false;
		return true;
	}
	
	/// <summary>
	/// Gets the value for parameter.  If the parameter does not exist, an exception is thrown.
	/// </summary>
	/// <returns>
	/// The value for parameter.
	/// </returns>
	/// <param name='parameter'>
	/// Parameter.
	/// </param>
	/// <exception cref='Exception'>
	/// Is thrown when the specified parameter does not exist within this instance.
	/// </exception>
	public string GetValueForParameter(string parameter) 
	{
		if (!parametersAndValues.ContainsKey(parameter))
			throw new Exception("Invalid parameter specified for GameUrlParser.");
		
		return parametersAndValues[parameter];
	}
	
	/// <summary>
	/// Extracts the action, as well as the parameters (both their keys, and values).  
	/// </summary>
	private void ExtractComponents() 
	{ 
		
		// get the action
		action =  string.IsNullOrEmpty(uri.Host) ? uri.AbsolutePath : uri.Host;
		
		Debug.LogError(" >>> GameUrlParser->action: " + action);
		
		// get the query-string, it contains the parameters and values
		if (uri.Query != null) {
			
			// we have a query string, so we trim off all unncessary chars
			string query = uri.Query.Trim();
			
			// remove any lead ? by getting a substring from the next character, if the query starts with the ?
			if (query.StartsWith("?")) 
			{
				// split the query string 
				query = query.Substring(1);
			}

			// split each parameter=value
			string[] queryParameterValuePairs = query.Split(new char[]{'&'});
			
			
			// go through each parameter/value pair, and split again for adding to our dictionary
			foreach (string parameterValue in queryParameterValuePairs) 
			{
				// declare them here, so it's clear they're set to null if we can't set them
				string parameter = null;
				string value = null;
				
				string[] parameterValueSplit = parameterValue.Split(new char[]{'='});
				// An empty query still gives one pair with an empty name.
				parameter = parameterValueSplit[0];
				if (parameterValueSplit.Length > 1) {
					// Anything after a second '=' is dropped; "a=b=c" gives the value "b".
					value = parameterValueSplit[1];
				}
				
				Debug.LogError(" >>> GameUrlParser parameter: " + parameter + "=" + value);
				
				// map parameter to value
				parametersAndValues.Add(parameter , value);
				
				// cache in lists
				parameters.Add(parameter);
				// The lists keep the query order and may hold the same name more than once, unlike
				// the dictionary.
				values.Add(value);
			}
				
		
		
		}
	}
}
