/// <summary>
/// Holds process-wide settings as static fields that other code reads and can reassign, covering
/// the start scene, network retry and timeout values, service credentials, debug switches and log
/// layouts; the static constructor fills the build identifiers.
/// </summary>
public class AppConfig
{
	public static string buildHash;

	public static string buildDate;

	public static SceneRegistry.Scene defaultScene=SceneRegistry.Scene.MainMenu;

	public static string gameName="Transformers";

	public static string ndkVersion="2.5.3";

	public static string adVersion="2.3";

	public static int networkRetries=3;

	public static int networkTimeout=10000;

	public static bool logTapPositions;

	public static string specName="Release";

	public static Mobage.ServerEnvironment mobageEnvironment;

	public static string gameServer="https://game-live.example";

	public static string appId="YOUR_APP_ID";

	public static string oauthKey="YOUR_OAUTH_KEY";

	public static string oauthKeySecret="YOUR_OAUTH_KEY_SECRET";

	public static string premiumCurrency="Cyber Credits";

	public static string fyberEnergonAppID="YOUR_FYBER_ENERGON_APP_ID";

	public static string fyberEnergonSecretKey="YOUR_FYBER_ENERGON_SECRET_KEY";

	public static string fyberAscAppID="YOUR_FYBER_ASC_APP_ID";

	public static string fyberAscSecretKey="YOUR_FYBER_ASC_SECRET_KEY";

	public static bool enableFPS;

	public static bool verboseErrors;

	public static bool traceNetworkRequests;

	public static bool simulateBadNetwork;

	public static bool showDebugErrorPopup;

	public static bool allowDebugPanel;

	/// <summary>
	/// Both layouts are composite format strings and neither uses index 2; the editor layout prints
	/// argument 0 first, then a blank line, then indices 3 to 5 and 1.
	/// </summary>
	public static string editorLogFormat="{0}\n\n{3} [{4}] [{5}] {1}";

	public static string deviceLogFormat="{3} [{4}] [{5}] {0} {1}";

	public static string clientVersion="1.11.1";

	/// <summary>
	/// A static constructor runs once before any static member is first used, so buildHash and
	/// buildDate are always set when a caller reads them.
	/// </summary>
	static AppConfig()
	{
		AppConfig.buildHash = "d67e227";
		AppConfig.buildDate = "Mar-11";
	}
}
