using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Thrift.Protocol;
using Thrift.Transport;
using UnityEngine;

/// <summary>
/// Sends game server requests one at a time, in the order queued, on NetworkQueue's coroutines. A
/// request that gets no reply within AppConfig.networkTimeout ms, or a failed connection, is sent again
/// up to AppConfig.networkRetries times. Requests queued with QueueRequest hold the queue until their
/// callback calls ProcessNextRequest; SendRequest does that by itself.
/// </summary>
public class GameRequestQueue
{
	Queue<GameServer.GameRequest> pending = new Queue<GameServer.GameRequest>();
	GameServer.GameRequest current;

	/// <summary>
	/// The request in flight, or the last one replied to until ProcessNextRequest moves on.
	/// </summary>
	public GameServer.GameRequest CurrentRequest {
		get { return current; }
	}

	public void QueueRequest(GameServer.GameRequest request)
	{
		request.Replied = false;
		request.DataModelUpdated = false;
		pending.Enqueue(request);
		if (current == null) {
			ProcessNextRequest();
		}
	}

	public void SendRequest<T>(GameServer.GameRequestParams requestParams, Action<ThriftProtocol.Error, T> cb) where T : TBase, new()
	{
		QueueRequest(GameServer.Request<T>(requestParams, (ThriftProtocol.Error err, T response) => {
			try {
				cb(err, response);
			} finally {
				ProcessNextRequest();
			}
		}));
	}

	/// <summary>
	/// Starts the next request once the current one has been replied to; does nothing while it is in
	/// flight, so calling it twice is harmless.
	/// </summary>
	public void ProcessNextRequest()
	{
		if (current != null && !current.Replied) {
			return;
		}
		current = pending.Count > 0 ? pending.Dequeue() : null;
		if (current != null) {
			Singleton<NetworkQueue>.Instance.StartCoroutine(Send(current));
		}
	}

	public void ClearRequestQueue()
	{
		pending.Clear();
		current = null;
	}

	IEnumerator Send(GameServer.GameRequest request)
	{
		ThriftProtocol.Error err = null;
		TBase response = null;
		bool failed = false; // no reply, or one that cannot be read
		for (int attempt = 0; ; attempt++) {
			if (AppConfig.traceNetworkRequests) {
				Log.Debug("GameServer: POST {0} ({1} bytes)", request.Url, request.Body.Length);
			}
			WWW www = new WWW(request.Url, request.Body, new Dictionary<string, string>(request.Headers));
			Stopwatch clock = Stopwatch.StartNew();
			while (!www.isDone && clock.ElapsedMilliseconds < AppConfig.networkTimeout) {
				yield return null;
			}
			if (current != request) {
				yield break; // the queue was cleared meanwhile
			}
			string failure = !www.isDone ? "no reply within " + AppConfig.networkTimeout + " ms" : www.error;
			if (failure != null) {
				if (attempt < AppConfig.networkRetries) {
					Log.Warning("GameServer: {0} failed ({1}), trying again", request.Params.Path, failure);
					if (request.Params.CurrSession != null) {
						request.Params.CurrSession.badNetworkSession = true;
					}
					continue;
				}
				err = ThriftProtocol.Error.Communication(request.Params.Path + ": " + failure);
				failed = true;
				break;
			}

			string serverTime = Header(www, "X-Server-Time");
			if (serverTime != null) {
				TimeUtility.SetServerTime(long.Parse(serverTime));
			}
			err = null;
			response = null;
			try {
				TProtocol protocol = new TCompactProtocol(new TStreamTransport(new MemoryStream(www.bytes), null));
				if (Header(www, "X-Error") != null) {
					err = new ThriftProtocol.Error();
					err.Read(protocol);
				} else {
					response = request.NewResponse();
					response.Read(protocol);
				}
			} catch (Exception e) {
				err = ThriftProtocol.Error.Deserialize(request.Params.Path + ": " + e.Message);
				failed = true;
			}

			// The server has a newer data model: fetch it, then send the request again (once).
			if (err != null && err.ErrorCode == ThriftProtocol.ErrorCode.UpdateDataModel && !request.DataModelUpdated
				&& err.UpdateDataModelParams != null && request.Params.CurrSession != null) {
				request.DataModelUpdated = true;
				Log.Info("GameServer: {0} asks for data model update: {1}", request.Params.Path, err.UpdateDataModelParams.DataModelUrl);
				bool updated = false;
				Singleton<DataModelManager>.Instance.DownloadAndUpdateDataModel(err.UpdateDataModelParams.DataModelUrl, request.Params, this, () => updated = true);
				while (!updated) {
					yield return null;
				}
				attempt = -1;
				continue;
			}
			break;
		}

		if (err != null) {
			Log.Warning("GameServer: {0} error {1}: {2}", request.Params.Path, err.ErrorCode, AppConfig.verboseErrors ? err.ToString() : err.ErrorString);
		} else {
			ApplyUserProfile(response);
		}
		bool waits = failed && request.ShowsErrorPopup && request.Params.FatalOnError;
		if (!waits) {
			request.Replied = true;
			request.Callback(err, response);
		}
		if (err != null && err.ErrorCode == ThriftProtocol.ErrorCode.BinaryUpdate) {
			// The client is too old: the only way on is the store's update page.
			PopupManager.Show(StandardPopupDataModel.One("Update Required", err.ErrorString, "Update", () => Application.OpenURL(UpdateUrl(err)), StandardPopupDataModel.StandarPopupType.Error));
		} else if (waits) {
			// The caller and the queue wait: Retry sends the request again and the caller gets that outcome; Quit closes the app.
			PopupManager.Show(TexturedPopupSceneModel.NetworkErrorWithTexture(null, () => Singleton<NetworkQueue>.Instance.StartCoroutine(Send(request))));
		} else if (err != null && request.ShowsErrorPopup) {
			PopupManager.Show(TexturedPopupSceneModel.NetworkErrorNonFatalWithTexture(null, null));
		}
		if (err != null && AppConfig.showDebugErrorPopup) {
			PopupManager.Show(StandardPopupDataModel.Ok(request.Params.Path + ": " + err.ErrorCode, err.ToString(), StandardPopupDataModel.StandarPopupType.Error));
		}
	}

	/// <summary>
	/// Replies that change the player's state carry the new profile in a UserProfile field.
	/// </summary>
	static void ApplyUserProfile(TBase response)
	{
		PropertyInfo property = response.GetType().GetProperty("UserProfile");
		ThriftProtocol.UserProfile profile = property == null ? null : property.GetValue(response, null) as ThriftProtocol.UserProfile;
		if (profile != null) {
			Singleton<UserProfileManager>.Instance.UpdateUserProfile(profile);
		}
	}

	static string UpdateUrl(ThriftProtocol.Error err)
	{
		if (err.BinaryUpdateParams != null && !string.IsNullOrEmpty(err.BinaryUpdateParams.UpdateUrl)) {
			return err.BinaryUpdateParams.UpdateUrl;
		}
		ThriftDataModel.Config config = Singleton<DataModelManager>.Instance.DataModel.Config;
		return Application.platform == RuntimePlatform.IPhonePlayer ? config.IosUpdateUrl : config.AndroidUpdateUrl;
	}

	static string Header(WWW www, string name)
	{
		if (www.responseHeaders != null) {
			foreach (KeyValuePair<string, string> header in www.responseHeaders) {
				if (string.Equals(header.Key, name, StringComparison.OrdinalIgnoreCase)) {
					return header.Value;
				}
			}
		}
		return null;
	}
}
