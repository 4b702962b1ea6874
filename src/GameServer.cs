using System;
using System.Collections.Generic;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Client side of the game server's wire contract. Every call is an HTTP POST of
/// AppConfig.gameServer + path whose body is the request struct in Thrift's compact protocol. The
/// reply body is the response struct, or an ThriftProtocol.Error when the reply has the header
/// "X-Error: 1". The session id, client version and data model version and hash ride on headers
/// (AddCommonDataToRequest); each reply's "X-Server-Time" header (ms since 1970) sets the server clock.
/// </summary>
public static class GameServer
{
	/// <summary>
	/// One game server session, made by the login reply.
	/// </summary>
	public class Session
	{
		public string sessionId;
		public string dataModelUrl;
		public string dataModelHash;
		public int dataModelVersion;
		public string fbToken;
		/// <summary>
		/// Set once a request of this session has needed a retry (or when AppConfig.simulateBadNetwork).
		/// </summary>
		public bool badNetworkSession;
	}

	public class GameRequestParams
	{
		public GameRequestParams(Session session, string path, TBase request)
		{
			CurrSession = session;
			Path = path;
			Request = request;
		}

		/// <summary>
		/// A communication failure of a fatal request offers Quit or Retry, and the callback waits for the
		/// retried outcome; every other error reaches the callback once, with an OK.
		/// </summary>
		public bool FatalOnError { get; set; }

		public Session CurrSession { get; private set; }

		public string Path { get; private set; }

		public TBase Request { get; private set; }
	}

	/// <summary>
	/// One request as GameRequestQueue sends it: URL, body, headers, how to read the reply and whom to tell.
	/// </summary>
	public class GameRequest
	{
		public readonly GameRequestParams Params;
		public readonly string Url;
		public readonly byte[] Body;
		public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
		public readonly Func<TBase> NewResponse;
		public readonly Action<ThriftProtocol.Error, TBase> Callback;
		/// <summary>
		/// Requests sent through GameRequestQueue.SendRequest show the error popups; the login ones don't,
		/// SessionManager shows its own.
		/// </summary>
		public bool ShowsErrorPopup;
		public bool Replied;
		public bool DataModelUpdated;

		public GameRequest(GameRequestParams requestParams, Func<TBase> newResponse, Action<ThriftProtocol.Error, TBase> callback)
		{
			Params = requestParams;
			Url = AppConfig.gameServer + requestParams.Path;
			NewResponse = newResponse;
			Callback = callback;
			MemoryStream stream = new MemoryStream();
			TTransport transport = new TStreamTransport(null, stream);
			requestParams.Request.Write(new TCompactProtocol(transport));
			transport.Flush();
			Body = stream.ToArray();
			AddCommonDataToRequest(requestParams.CurrSession, this);
		}
	}

	public static GameRequest LoginRequest(Action<ThriftProtocol.Error, ThriftProtocol.LoginResponse, Session> cb)
	{
		ThriftProtocol.LoginRequest login = new ThriftProtocol.LoginRequest();
		login.ClientVersion = AppConfig.clientVersion;
		return new GameRequest(new GameRequestParams(null, "/Login/Request", login), () => new ThriftProtocol.LoginResponse(), (err, reply) => {
			ThriftProtocol.LoginResponse response = (ThriftProtocol.LoginResponse)reply;
			Session session = null;
			if (err == null) {
				session = new Session {
					sessionId = response.SessionId,
					dataModelUrl = response.DataModelUrl,
					dataModelHash = response.DataModelHash,
					dataModelVersion = (int)response.DataModelVersion,
					badNetworkSession = AppConfig.simulateBadNetwork
				};
				TimeUtility.SetServerTime(response.ServerTime);
				Log.Info("GameServer: logged in, session {0}, data model version {1}", session.sessionId, session.dataModelVersion);
			}
			cb(err, response, session);
		});
	}

	public static GameRequest LoginAuthorizeRequest(Session session, string oauthVerifier, Action<ThriftProtocol.Error, ThriftProtocol.LoginAuthorizeResponse> cb)
	{
		ThriftProtocol.LoginAuthorizeRequest authorize = new ThriftProtocol.LoginAuthorizeRequest();
		authorize.OauthVerifier = oauthVerifier;
		if (session.fbToken != null) {
			authorize.FbToken = session.fbToken;
		}
		return new GameRequest(new GameRequestParams(session, "/Login/Authorize", authorize), () => new ThriftProtocol.LoginAuthorizeResponse(),
			(err, reply) => cb(err, (ThriftProtocol.LoginAuthorizeResponse)reply));
	}

	/// <summary>
	/// A request for GameRequestQueue.SendRequest: its errors show the popups.
	/// </summary>
	public static GameRequest Request<T>(GameRequestParams requestParams, Action<ThriftProtocol.Error, T> cb) where T : TBase, new()
	{
		GameRequest request = new GameRequest(requestParams, () => new T(), (err, reply) => cb(err, (T)reply));
		request.ShowsErrorPopup = true;
		return request;
	}

	/// <summary>
	/// Puts the session id, client version, data model version and hash, and the Facebook token on the
	/// request's headers; called again after the data model is updated.
	/// </summary>
	public static void AddCommonDataToRequest(Session session, GameRequest request)
	{
		request.Headers["X-Client-Version"] = AppConfig.clientVersion;
		if (session == null) {
			return;
		}
		if (session.sessionId != null) {
			request.Headers["X-Session-Id"] = session.sessionId;
		}
		request.Headers["X-Data-Model-Version"] = session.dataModelVersion.ToString();
		if (session.dataModelHash != null) {
			request.Headers["X-Data-Model-Hash"] = session.dataModelHash;
		}
		if (session.fbToken != null) {
			request.Headers["X-FB-Token"] = session.fbToken;
		}
	}
}
