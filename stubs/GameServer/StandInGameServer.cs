// Plain stand-in of the game server: answers the game's Thrift-over-HTTP calls on 127.0.0.1 for one player kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Thrift.Protocol;
using Thrift.Transport;
using ThriftDataModel;
using ThriftProtocol;

namespace GameServerStandIn
{
	/// <summary>
	/// The wire contract (README): POST {Url}{path} with the request struct in Thrift's compact
	/// protocol as body; the reply is 200 with the response struct, or with header "X-Error: 1" and
	/// an Error struct. Requests after login carry X-Session-Id, X-Client-Version and
	/// X-Data-Model-Version (X-Data-Model-Hash, X-FB-Token); every reply carries X-Server-Time (ms
	/// since 1970). The login reply names the data model URL (GET /DataModel/{version}.bin);
	/// GET /Bundles/... answers an empty bundle.
	/// </summary>
	public sealed class StandInGameServer : IDisposable
	{
		class LoginSession
		{
			public string Token;
			public bool Authorized;
		}

		HttpListener listener;
		readonly object gate = new object();
		readonly string dataModelPath;
		readonly Dictionary<string, LoginSession> sessions = new Dictionary<string, LoginSession>();
		readonly Dictionary<int, byte[]> publishedModels = new Dictionary<int, byte[]>();

		/// <summary>Base address, e.g. http://127.0.0.1:40123 (no trailing slash).</summary>
		public string Url { get; private set; }

		public DataModel DataModel { get; private set; }

		public string DataModelHash { get; private set; }

		public Player Player { get; private set; }

		/// <summary>Paths of the calls answered so far, in order.</summary>
		public List<string> Calls { get; private set; }

		public string DataModelUrl {
			get { return Url + "/DataModel/" + DataModel.Version + ".bin"; }
		}

		/// <summary>
		/// Starts listening on a free loopback port. The data model is read from the given JSON file,
		/// by default data/datamodel.json found above the running program.
		/// </summary>
		public StandInGameServer(string dataModelJsonPath = null)
		{
			dataModelPath = dataModelJsonPath ?? FindDataModelFile();
			Calls = new List<string>();
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port;
			Publish(LoadDataModel(0));
			Player = new Player(() => DataModel);
			Start();
		}

		/// <summary>
		/// Listens on Url: at construction, and again after Dispose (the same player and sessions).
		/// </summary>
		public void Start()
		{
			listener = new HttpListener();
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			Task.Run(Listen);
		}

		/// <summary>
		/// Rolls out the data model file again under the next version; clients still on the old one
		/// are told to update (ErrorCode.UpdateDataModel) on their next call.
		/// </summary>
		public long PublishNewDataModelVersion()
		{
			lock (gate) {
				Publish(LoadDataModel(DataModel.Version + 1));
				return DataModel.Version;
			}
		}

		public void Dispose()
		{
			if (listener.IsListening) {
				listener.Close();
			}
		}

		static string FindDataModelFile()
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent) {
				string candidate = Path.Combine(dir.FullName, "data", "datamodel.json");
				if (File.Exists(candidate)) {
					return candidate;
				}
			}
			throw new FileNotFoundException("data/datamodel.json not found above " + AppContext.BaseDirectory);
		}

		DataModel LoadDataModel(long minimumVersion)
		{
			DataModel dm = JsonConvert.DeserializeObject<DataModel>(File.ReadAllText(dataModelPath));
			dm.Version = Math.Max(dm.Version, minimumVersion);
			// The file names bundles relative to the server.
			if (dm.Config.AssetBundleUrl.StartsWith("/")) {
				dm.Config.AssetBundleUrl = Url + dm.Config.AssetBundleUrl;
			}
			return dm;
		}

		void Publish(DataModel dm)
		{
			byte[] bytes = Encode(dm);
			publishedModels[(int)dm.Version] = bytes;
			DataModel = dm;
			DataModelHash = Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant();
		}

		async Task Listen()
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = await listener.GetContextAsync();
				} catch (Exception) {
					return; // stopped
				}
				_ = Task.Run(() => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			try {
				MemoryStream body = new MemoryStream();
				context.Request.InputStream.CopyTo(body);
				int status = 200;
				bool isError = false;
				byte[] reply;
				lock (gate) {
					Calls.Add(context.Request.Url.AbsolutePath);
					reply = Answer(context.Request, body.ToArray(), ref status, ref isError);
				}
				response.StatusCode = status;
				response.AddHeader("X-Server-Time", Player.Now().ToString());
				if (isError) {
					response.AddHeader("X-Error", "1");
				}
				response.ContentType = "application/x-thrift";
				response.ContentLength64 = reply.Length;
				response.OutputStream.Write(reply, 0, reply.Length);
			} catch (Exception e) {
				Console.Error.WriteLine("Game server stand-in: " + e);
				response.StatusCode = 500;
			} finally {
				response.Close();
			}
		}

		byte[] Answer(HttpListenerRequest request, byte[] body, ref int status, ref bool isError)
		{
			string path = request.Url.AbsolutePath;
			if (request.HttpMethod == "GET") {
				byte[] model;
				if (path.StartsWith("/DataModel/") && publishedModels.TryGetValue(ParseInt(Path.GetFileNameWithoutExtension(path)), out model)) {
					return model;
				}
				if (path.StartsWith("/Bundles/")) {
					return new byte[0];
				}
				status = 404;
				return new byte[0];
			}
			if (request.HttpMethod != "POST") {
				status = 405;
				return new byte[0];
			}
			try {
				return Encode(Call(path, request, body));
			} catch (Player.Refusal refusal) {
				isError = true;
				return Encode(refusal.Error);
			} catch (Exception e) when (e is TProtocolException || e is IOException) {
				isError = true;
				return Encode(new Error(ErrorCode.Deserialize, path + ": " + e.Message));
			}
		}

		TBase Call(string path, HttpListenerRequest request, byte[] body)
		{
			if (path == "/Login/Request") {
				Decode<LoginRequest>(body);
				LoginSession created = new LoginSession { Token = Guid.NewGuid().ToString("N") };
				string sessionId = Guid.NewGuid().ToString("N");
				sessions[sessionId] = created;
				return new LoginResponse {
					OauthToken = created.Token,
					SessionId = sessionId,
					DataModelUrl = DataModelUrl,
					DataModelVersion = (int)DataModel.Version,
					DataModelHash = DataModelHash,
					ServerTime = Player.Now()
				};
			}
			LoginSession session;
			if (request.Headers["X-Session-Id"] == null || !sessions.TryGetValue(request.Headers["X-Session-Id"], out session)) {
				throw new Player.Refusal(ErrorCode.OutOfSync, "no such session; log in again");
			}
			if (path == "/Login/Authorize") {
				LoginAuthorizeRequest authorize = Decode<LoginAuthorizeRequest>(body);
				// The Mobage stand-in makes the verifier from the token the login handed out.
				if (authorize.OauthVerifier == null || !authorize.OauthVerifier.EndsWith(session.Token)) {
					throw new Player.Refusal(ErrorCode.OutOfSync, "verifier does not match the login token");
				}
				session.Authorized = true;
				return new LoginAuthorizeResponse { UserProfile = Player.LoggedIn() };
			}
			if (!session.Authorized) {
				throw new Player.Refusal(ErrorCode.OutOfSync, "session not authorized");
			}
			if (request.Headers["X-Data-Model-Version"] != DataModel.Version.ToString()) {
				Error update = new Error(ErrorCode.UpdateDataModel, "data model " + DataModel.Version + " is out");
				update.UpdateDataModelParams = new UpdateDataModelParams { DataModelUrl = DataModelUrl, DataModelVersion = (int)DataModel.Version };
				throw new Player.Refusal(update);
			}
			if (path == "/Debug/SimulateError") {
				Error simulated = Decode<Error>(body);
				if (simulated.ErrorCode == ErrorCode.UpdateDataModel && simulated.UpdateDataModelParams == null) {
					simulated.UpdateDataModelParams = new UpdateDataModelParams { DataModelUrl = DataModelUrl, DataModelVersion = (int)DataModel.Version };
				}
				throw new Player.Refusal(simulated);
			}
			return Player.Call(path, body);
		}

		static int ParseInt(string text)
		{
			int value;
			return int.TryParse(text, out value) ? value : -1;
		}

		public static T Decode<T>(byte[] body) where T : TBase, new()
		{
			T value = new T();
			value.Read(new TCompactProtocol(new TStreamTransport(new MemoryStream(body), null)));
			return value;
		}

		public static byte[] Encode(TBase value)
		{
			MemoryStream stream = new MemoryStream();
			TTransport transport = new TStreamTransport(null, stream);
			value.Write(new TCompactProtocol(transport));
			transport.Flush();
			return stream.ToArray();
		}
	}
}
