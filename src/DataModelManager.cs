/*
 * Downloads a serialized data model, decodes it with the Thrift compact protocol, and keeps it as
 * the shared model exposed by DataModel. The download runs as a coroutine on this component. On
 * success it records an MD5 of the raw bytes and the model version on the session, and adds common
 * data to the queue's current request. It then calls back. The callback also runs on every failure
 * path, so it does not by itself signal success.
 */
using System;
using System.Collections;
using UnityEngine;
using System.IO;
using Thrift.Transport;
using Thrift.Protocol;
using System.Collections.Generic;

using ThriftDataModel;

public class DataModelManager : Singleton<DataModelManager>
{
	ThriftDataModel.DataModel _dataModel;

	
	// ---------------------------------
	// PROPERTIES
	// ---------------------------------

	public ThriftDataModel.DataModel DataModel
	{
		get
		{ return _dataModel; }
		set
		{ _dataModel = value; }
	} 
	
	// ---------------------------------
	// IEnumerators
	// ---------------------------------
	
	IEnumerator DownloadDataModel(string dataModelUrl, System.Action cb, GameServer.GameRequestParams param, GameRequestQueue queue)
	{
		WWW dataModelDownload = new WWW(dataModelUrl);
		yield return dataModelDownload;
		
		// On a network error the previous model stays in place.
		if(dataModelDownload.error != null)
		{
			Log.Error("DataModel download error:" + dataModelDownload.error);
			cb();
			yield break;
		}
		
		// The hash covers the raw downloaded bytes, taken before decoding.
		string dataModelHash = HashUtility.MD5(dataModelDownload.bytes);
			
		MemoryStream stream = new MemoryStream(dataModelDownload.bytes);
		var transport = new TStreamTransport(stream, null);
		var protocol = new TCompactProtocol(transport);
		
		ThriftDataModel.DataModel dataModel = new ThriftDataModel.DataModel();
		// If Read throws on malformed bytes, the error is logged and cb runs with the previous model kept.
		try
		{
			dataModel.Read(protocol);
		}
		catch(Exception e)
		{
			Log.Error("DataModel decode error:" + e.Message);
			cb();
			yield break;
		}
		dataModel.Md5Hash = dataModelHash;
		
		// The shared model is replaced only after a full decode succeeds.
		_dataModel = dataModel;
		_dataModel.LogDataModel();
		
		// update request with data model version and hash
		param.CurrSession.dataModelHash = dataModel.Md5Hash;
		param.CurrSession.dataModelVersion = (int)dataModel.Version;
		// Runs after the hash and version are set, so the current request carries the new values.
		GameServer.AddCommonDataToRequest(param.CurrSession, queue.CurrentRequest);
		
		cb();
	}
	
	// ---------------------------------
	// PUBLIC FUNCTIONS
	// ---------------------------------
	
	public void DownloadAndUpdateDataModel(string url, GameServer.GameRequestParams reqParams, GameRequestQueue queue, System.Action cb)
	{
		// StartCoroutine runs on this component, so its GameObject must be active.
		StartCoroutine(DownloadDataModel(url, cb, reqParams, queue));
	}
}
