/*
 * Connects the client to the game server and then sends its game requests. Connect reruns
 * ConnectInternal until an attempt ends without setting the shared connectError flag. Between
 * attempts it shows an error popup and waits. ConnectInternal is one linear coroutine with these
 * steps: server login request, data model download, Mobage login (directly, through Facebook, or
 * through the login scene), Mobage user lookup, token authorization, data model decode and server
 * session authorization. Each step waits on its callback, and the check after it ends the attempt
 * early on failure. The other public methods wrap a request body with the serverSession set during
 * Connect and a fixed server path, then pass it to requestQueue.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;
using Mobage;


/// <summary>
/// For working with the game server. Including login, request dta models, characters, etc.
/// </summary>
public class SessionManager : Singleton<SessionManager>
{
    /// <summary>
    /// Assigned only by the login request callback in ConnectInternal. Every request method passes
    /// it into GameRequestParams, BadNetworkConnection reads it, and Reset sets it back to null.
    /// </summary>
    GameServer.Session serverSession;
    /// <summary>
    /// Filled by the Mobage getCurrentUser callback during ConnectInternal and cleared by Reset.
    /// </summary>
    public Mobage.User mobageUserProfile;

    /// <summary>
    /// Shared failure flag for a connection attempt. Connect clears it before each attempt.
    /// Callbacks in ConnectInternal, WaitForDataModel and MobageLoginFailed set it. ConnectInternal
    /// checks it after each awaited step and stops, and Connect retries while it is true.
    /// </summary>
    bool connectError;
    /// <summary>
    /// Written only through the MobageLoginSucceeded and MobageLoginFailed setters and by Reset.
    /// ConnectInternal reads it to decide whether the Facebook path and login scene are needed, and
    /// polls it while the user logs in.
    /// </summary>
    bool mobageLoggedIn;

    /// <summary>
    /// Login and authorize requests go in with QueueRequest, and their callbacks call
    /// ProcessNextRequest once the response is handled; the request wrappers below use SendRequest
    /// instead.
    /// </summary>
    GameRequestQueue requestQueue = new GameRequestQueue();

    public SessionManager() {}

    /// <summary>
    /// Returns the manager to its state before connecting, so Connect has to run again before the
    /// request methods have a session to send with.
    /// </summary>
    public void Reset() {
        serverSession = null;
        mobageUserProfile = null;
        connectError = false;
        mobageLoggedIn = false;
        requestQueue.ClearRequestQueue();
        
    }

    /// <summary>
    /// Reports false while no session exists, so before the login response arrives it never signals
    /// a bad connection.
    /// </summary>
    public bool BadNetworkConnection { get { if(serverSession != null) return serverSession.badNetworkSession; return false; } }

    /// <summary>
    /// Connect the specified session.
    /// </summary>
    public IEnumerator Connect()
    {
        // There is no retry limit: this coroutine only finishes after an attempt that completes
        // without connectError, so a caller yielding on Connect waits until the connection
        // succeeds.
        while (true)
        {
            // Cleared here so a failure from the previous attempt cannot make the new attempt stop
            // at its first check.
            connectError = false;

            // Waits for the whole attempt, including any time the user spends on the login scene.
            yield return StartCoroutine(ConnectInternal());

            if (!connectError)
                break;

            // Connect failed. Retry logic
            Log.Warning("Connect failure. Showing error message. Will retry soon.");
            
            // Shows the popup with the connection error code before the next retry.
            Singleton<AssetBundleDownloadError>.Instance.ShowAssetBundleDownloadErrorPopup(AssetBundleDownloadError.ErrorCode.CONNECTION_ERROR);
            // Polls every 0.25 seconds until the popup is no longer showing, so the next attempt
            // never starts while the error is on screen.
            while(Singleton<AssetBundleDownloadError>.Instance.showingErrorPopup)
            {
                yield return new WaitForSeconds(0.25f);
            }

            // Fixed 5 second pause after the popup closes, so each failed attempt costs at least 5
            // seconds plus the time the popup is up.
            yield return new WaitForSeconds(5);
        }
    }
    
    /// <summary>
    /// Marks the mobage login as succeeded, whatever value is assigned.
    /// </summary>
    public bool MobageLoginSucceeded {
        // The assigned value is ignored; assigning anything marks success. Clearing connectError
        // as well means a login that completes ends the wait loop in ConnectInternal as success.
        set 
        {
            mobageLoggedIn = true;
            connectError = false;

            // Passes the login state on to the purchase manager as well.
            Singleton<MobagePurchaseManager>.Instance.MobageLoggedIn = true;
        }
    }

    /// <summary>
    /// Marks the mobage login as failed, whatever value is assigned.
    /// </summary>
    public bool MobageLoginFailed {
        // The assigned value is ignored. Setting connectError ends the wait for login in
        // ConnectInternal and aborts the attempt, which sends Connect into its retry path.
        set 
        {
            mobageLoggedIn = false;
            connectError = true;
        }
    }

    /// <summary>
    /// This gets called when Connect gets called and will attempt to connect to the server.
    /// The connection process is as follows:
    /// 1. Request a login session from the server
    /// 2. Download the data model at the url provided from the login.
    /// 3. Login with Mobage. The user selects an identity here.
    /// 4. Retrieve the user's profile from Mobage.
    /// 5. Authorize the server with the user's profile information.
    /// 6. The server will respond with a UserProfile.
    /// </summary>
    /// <returns>
    /// The internal.
    /// </returns>
    private IEnumerator ConnectInternal()
    {
        // Runs at the start of every attempt, retries included, so the profile manager is
        // initialised again before any server call.
        Log.Info("Using game server " + AppConfig.gameServer);
        // Initialised before the session authorization step, which subscribes to this manager's
        // Updated event.
        Singleton<UserProfileManager>.Instance.Init();

        // Set from the OauthToken of the login response, then handed to Mobage.Auth.authorizeToken
        // to obtain the verifier that authorizes the server session.
        string tempRequestToken = null;

        // The data model url is provided by the response to the session request, so we can
        // perform our login with Mobage now and build the user's information (name, image,
        // etc.) when we get to the data model and can process the UserProfile information
        // sent from the server.

        string dataModelUrl = null;

        {
            // Each step below uses the same pattern: a block-local done flag that the callback
            // sets, and a loop yielding one frame at a time until it is true.
            bool done = false;

            // On success the callback stores the session, the data model URL and the request
            // token; every later step depends on these three values.
            requestQueue.QueueRequest(GameServer.LoginRequest((ThriftProtocol.Error err,
                                                               ThriftProtocol.LoginResponse response,
                                                               GameServer.Session session) => {
                if (err == null && session != null) {
                    // Success
                    serverSession = session;

                    dataModelUrl = session.dataModelUrl;
                    tempRequestToken = response.OauthToken;
                }
                else
                {
                    // Failure
                    Log.Error("SessionManager: GameServer.LoginRequest: " + err.ErrorString);
                    connectError = true;
                }
                
                // Set in both branches, so the wait loop ends as soon as any response arrives.
                done = true;
                // Lets the queue move on to whatever was queued behind the login request.
                requestQueue.ProcessNextRequest();
            }));
            
            while (!done)
            {
                yield return 0;
            }
        }

        // After a failed login there is no session or data model URL, so the attempt stops here.
        if (connectError) {
            yield break;
        }

        // The download starts now but is awaited later in WaitForDataModel, so it runs in parallel
        // with the Mobage and Facebook login steps.
        WWW dataModelDownload = new WWW(dataModelUrl);

        Log.Info("Downlading data model at " + dataModelUrl);

        
        // Login to Mobage.
        {
            bool done = false;
            
            // Names and values are paired by index, so both lists must keep the same order and
            // length.
            List<string> paramNames = new List<string> { "LOGIN_TYPE" };
            List<string> paramValues = new List<string> {"establish_session"};
            
            // Only the Completed and Error statuses change login state. Any other status just sets
            // done, leaving mobageLoggedIn false and connectError unchanged, so the flow goes on
            // to the Facebook or login-scene path.
            Mobage.SocialService.executeLoginWithParams(paramNames, paramValues, delegate(Mobage.CancelableAPIStatus status, Mobage.Error error) {

                if (status == Mobage.CancelableAPIStatus.CancelableAPIStatusCompleted)
                {                
                    MobageLoginSucceeded = true;
                }
                else if (status == Mobage.CancelableAPIStatus.CancelableAPIStatusError)
                {                
                    MobageLoginFailed = true;
                }
                
                done = true;
            });
            
            while (!done) {
                yield return 0;
            }
        }

        // Only an explicit Mobage error ends the attempt here; other non-completed statuses
        // continue.
        if (connectError) {
            yield break;
        }

        // Initialize the Facebook SDK.
        {
            bool done = false;
            
            // The callback only signals completion; the FB calls below wait for it.
            FB.Init(()=>{
                done = true;
            });
            
            while (!done) {
                yield return 0;
            }
        }

        //FB.init($) Should be called before any FB API Calls
        if (!mobageLoggedIn && FB.IsLoggedIn) {
            bool done = false;
            
            LitJson.JsonData facebookProfile = null;

            var parameters = new Dictionary<string, string>();
            // Requests only the fields read below; the picture comes back as a nested object.
            parameters["fields"] = "picture,id,first_name,last_name";

            // A Graph error fails the attempt; otherwise the response text is parsed into JSON.
            FB.API("/me", Facebook.HttpMethod.GET, delegate(FBResult resultGraph) {
                if (resultGraph.Error != null)
                {
                    Log.Error(resultGraph.Error);

                    done = true;
                    connectError = true;
                }
                else
                {
                    facebookProfile = LitJson.JsonMapper.ToObject(resultGraph.Text);
                    done = true;
                }
            }, parameters);
            
            while (!done) {
                yield return 0;
            }

            // Also stops if the callback ran without parsing a profile.
            if (connectError || facebookProfile == null) {
                yield break;
            }                      
           
            done = false;
            
            // Explicit casts on JsonData entries. The picture URL sits three levels deep, as in
            // {"picture":{"data":{"url":...}}}.
            string fbID = (string) facebookProfile["id"];
            string firstName = (string) facebookProfile["first_name"];
            string lastName = (string) facebookProfile["last_name"];
            string picture = (string) facebookProfile["picture"]["data"]["url"];
            string fbToken = FB.AccessToken;

            // Six names matched by index to the six values below.
            List<string> paramNames = new List<string> { "LOGIN_TYPE", "FACEBOOK_ID", "FACEBOOK_TOKEN", "FIRST_NAME", "LAST_NAME", "PHOTO"};
            List<string> paramValues = new List<string> { "facebook", fbID, fbToken, firstName, lastName, picture};
            
            // A status other than Completed or Error only sets done, leaving mobageLoggedIn false,
            // so the flow falls through to the login scene.
            Mobage.SocialService.executeLoginWithParams(paramNames, paramValues, delegate(Mobage.CancelableAPIStatus status, Mobage.Error error) {

                if (status == Mobage.CancelableAPIStatus.CancelableAPIStatusCompleted)
                {    
                    done = true;
                    MobageLoginSucceeded = true;
                }
                else if (status == Mobage.CancelableAPIStatus.CancelableAPIStatusError)
                {                
                    done = true;
                    MobageLoginFailed = true;
                }
                else
                {                
                    done = true;
                }
            });
            
            while (!done) {
                yield return 0;
            }

            if (connectError) {
                yield break;
            }
        }

        // Download and process the data model before the mobage login popup appears
        bool dataModelDone = false;
        // No Mobage login yet, so the user must log in on the login scene. The data model is
        // awaited first, and dataModelDone makes sure the later step does not wait for it again.
        if (!mobageLoggedIn)
        {
            yield return StartCoroutine(WaitForDataModel(dataModelDownload));        

            dataModelDone = true;

            // A download or decode failure stops the attempt before the login scene is pushed.
            if (connectError) {
                yield break;
            }

            SceneTransitionManager.PushToScene(SceneRegistry.Scene.Login, null, true);
        }

        // Waits with no timeout until the login scene sets MobageLoginSucceeded or
        // MobageLoginFailed; if Mobage is already logged in, this passes at once.
        while (!mobageLoggedIn && !connectError) {
            yield return 0;
        }


        if (connectError) {
            yield break;
        }
        
        // Query profile information from Mobage.
        {
            bool done = false;
            
            // An error fails the attempt; on success the user is stored and handed to the tracking
            // helper.
            Mobage.People.getCurrentUser(delegate(Mobage.SimpleAPIStatus status, Mobage.Error error, Mobage.User user) {
                if (error != null)
                {
                    connectError = true;
                }
                else
                {
                    mobageUserProfile = user;
                    OtherLevelsHelper.SetTrackingID(mobageUserProfile);
                }
                
                done = true;
            });
            
            while (!done) {
                yield return 0;
            }
        }

        if (connectError) {
            yield break;
        }

        // Filled by the authorizeToken callback and sent with the server's LoginAuthorizeRequest.
        string verifierToken = null;
        
        // Retrieve the temporary request token from the login.
        {
            bool done = false;

            // Submit the temporary request token
            Mobage.Auth.authorizeToken(tempRequestToken, delegate(Mobage.SimpleAPIStatus status, Mobage.Error error, string verifier) {
                
                // Any status other than Completed fails the attempt, including a cancel.
                if (status != Mobage.SimpleAPIStatus.SimpleAPIStatusCompleted) {
                    connectError = true;
                    done = true;
                    return;
                }
                
                verifierToken = verifier;
                done = true;

            });
            
            while (!done) {
                yield return 0;
            }
        }

        if (connectError) {
            yield break;
        }	
        
        // When Mobage login succeeded without the login scene, the data model has not been awaited
        // yet, so it is awaited here before authorization.
        if(!dataModelDone) { 
            dataModelDone = true;
            yield return StartCoroutine(WaitForDataModel(dataModelDownload));        
        }



        // Setup a callback to wait for the user profile update before trying to
        // authorize the user's game server session (attempting to retrieve the
        // user's profile won't work until their session is authorized).
        bool userProfileUpdated = false;

        // Declared as null first so the lambda can refer to itself and unsubscribe.
        UserProfileManager.UpdatedCallback userProfileUpdatedHandler = null;
        userProfileUpdatedHandler = 
            (ThriftProtocol.UserProfile newUserProfile) => {
            userProfileUpdated = true;
            // Unsubscribing after the first update keeps later profile updates from touching this
            // attempt's local flag.
            Singleton<UserProfileManager>.Instance.Updated -= userProfileUpdatedHandler;
        };
        // Subscribed before the authorize request is queued, so an update caused by that request
        // cannot be missed.
        Singleton<UserProfileManager>.Instance.Updated += userProfileUpdatedHandler;

        // Finally, authorize this user's game server session
        {
            bool done = false;

            // Subscribes the tracking helper's handler to profile updates.
            Singleton<UserProfileManager>.Instance.Updated += new UserProfileManager.UpdatedCallback(OtherLevelsHelper.userProfileUpdatedHandler);

            if (FB.IsLoggedIn)
            {
                // Sends the Facebook token with the authorize request only when Facebook has a
                // logged-in user.
                serverSession.fbToken = FB.AccessToken;
            }

            // The authorize response carries the user's profile; the callback logs it and records
            // Facebook invite details if present.
            requestQueue.QueueRequest(GameServer.LoginAuthorizeRequest(serverSession, verifierToken, (ThriftProtocol.Error err, ThriftProtocol.LoginAuthorizeResponse response) => {
                
                if (err == null)
                {
                    //if connection came from facebook
                    if (response.UserProfile.FbInviteStats != null)
                    {
                        //tell analytics about the connection
                        long senderMobageID = response.UserProfile.FbInviteStats.SenderMobageId;
                        // Sender IDs come from the server's invite stats, and the receiver is the
                        // current Facebook user.
                        string senderFacebookID = response.UserProfile.FbInviteStats.SenderFacebookId;
                        string receiverFacebookID = FB.UserId;
                        Singleton<TF2Analytics>.Instance.FacebookRequestAccept_NewUser(senderMobageID, senderFacebookID, receiverFacebookID);
                    }
                    

                    // Set here as well as by the Updated handler, so the wait below does not
                    // depend on the event firing.
                    userProfileUpdated = true;
                    
                    // Success
                    Log.Warning("UserProfileManager: " + response.UserProfile);

                }
                else
                {
                    Log.Warning("Error: " + err.ErrorString);

                    // Also set on error so the wait loop ends and the failure check runs.
                    userProfileUpdated = true;
                    connectError = true;
                }                
                
                done = true;
                // Lets the queue move on after the authorize response is handled.
                requestQueue.ProcessNextRequest();
            }));

            // Waits for both flags. The callback sets both in either branch, so the response
            // arriving is enough to end the wait.
            while (!done || !userProfileUpdated)
            {
                yield return 0;
            }
        }

        if (connectError) { 
            yield break;
        }

        // With the session authorized, asks the queue to process its next request.
        requestQueue.ProcessNextRequest();

        yield break;
    }

    /// <summary>
    /// Yields on the WWW until the download finishes. A download error sets connectError. Otherwise
    /// the raw bytes are hashed, decoded as a Thrift DataModel and stored in DataModelManager. The
    /// hash is computed over the downloaded bytes before decoding, so it identifies exactly the
    /// file received.
    /// </summary>
    private IEnumerator WaitForDataModel(WWW dataModelDownload)
    {
        yield return dataModelDownload;
        
        if (dataModelDownload.error != null)
        {
            Log.Error("DataModel download error:" + dataModelDownload.error);
            Log.Error("DataModel URL was: " + dataModelDownload.url);
            connectError = true;
            yield break;
        }
         
        // Initialize the data model.
        string dataModelHash = HashUtility.MD5(dataModelDownload.bytes);
        // The stream transport reads from the in-memory bytes and has no output stream.
        var stream = new MemoryStream(dataModelDownload.bytes);
        TTransport transport = new TStreamTransport(stream, null);
        // The bytes are read with the Thrift compact protocol; data in another Thrift encoding
        // would make Read throw.
        TProtocol protocol = new TCompactProtocol(transport);

        var dm = new ThriftDataModel.DataModel();
        // Any exception during decode sets connectError and leaves DataModelManager untouched.
        try
        {
            dm.Read(protocol);
        }
        catch (Exception e)
        {
            Log.Error("DataModel decode error:" + e.Message);
            connectError = true;
            yield break;
        }
        // The hash is attached only after a successful decode.
        dm.Md5Hash = dataModelHash;

        // Published only once decode succeeded, then logged.
        Singleton<DataModelManager>.Instance.DataModel = dm;

        Singleton<DataModelManager>.Instance.DataModel.LogDataModel();
    }

    /// <summary>
    /// Result handed to TestThrift callers: only whether verification passed.
    /// </summary>
    public struct TestThriftResponse
    {
        public bool succeeded;
    }


    /// <summary>
    /// Exclusively for testing thrift between the client and the server.
    /// </summary>
    public void TestThrift(Action<TestThriftResponse> cb)
    {
        // Sends the test request built by ThriftTest to the debug path.
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Debug/TestThrift", ThriftTest.MakeThriftTestRequest());
        gameRequestParams.FatalOnError = true;

        // The response type ThriftTestResponse is inferred from the lambda's parameter.
        requestQueue.SendRequest(gameRequestParams,
                                 (ThriftProtocol.Error err, ThriftProtocol.ThriftTestResponse intermediateResponse) => {
            // Assigned in both branches before cb, so the struct is always fully set.
            TestThriftResponse response;
            try
            {
                // Any exception thrown while verifying the response counts as failure.
                ThriftTest.VerifyThriftTestResponse(intermediateResponse);
                response.succeeded = true;
            }
            catch(Exception)
            {
                response.succeeded = false;
            }
            
            cb(response);
        });
    }

    /// <summary>
    /// Gets the leader board entries.
    /// </summary>
    /// <param name='request'>
    /// Request.
    /// </param>
    /// <param name='cb'>
    /// Cb.
    /// </param>
    public void GetRangeOfLeaderBoardEntries(ThriftProtocol.GetRangeRequest request, Action<ThriftProtocol.Error, ThriftProtocol.GetRangeResponse> cb)
    {
        // Same pattern as the wrappers below: build GameRequestParams from the stored session, a
        // fixed path and the request, then forward err and response unchanged to cb.
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Leaderboard/GetRange", request);
        gameRequestParams.FatalOnError = true;

        requestQueue.SendRequest<ThriftProtocol.GetRangeResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void GetFBLeaderBoardEntries(ThriftProtocol.GetFBLeadersRequest request, Action<ThriftProtocol.Error, ThriftProtocol.GetFBLeadersResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Leaderboard/GetFB", request);
        // One of four wrappers here with FatalOnError false, alongside FacebookConnect,
        // InvitesSent and PurchaseStoreItem; all the others set it true.
        gameRequestParams.FatalOnError = false;
        
        requestQueue.SendRequest<ThriftProtocol.GetFBLeadersResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    /// <summary>
    /// Gets the user rank and score for a current user event.
    /// </summary>
    /// <param name='request'>
    /// Request.
    /// </param>
    /// <param name='cb'>
    /// Cb.
    /// </param>
    public void GetCurrentUserEventDetails(ThriftProtocol.GetRankRequest request, Action<ThriftProtocol.Error, ThriftProtocol.GetRankResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Leaderboard/GetRank", request);
        gameRequestParams.FatalOnError = true;

        requestQueue.SendRequest<ThriftProtocol.GetRankResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void GetCurrentUserEventDetailsWithRange(ThriftProtocol.GetRankRequest request, Action<ThriftProtocol.Error, ThriftProtocol.GetRankAndRangeResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Leaderboard/GetRankAndRange", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.GetRankAndRangeResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void StartMission(ThriftProtocol.Mission.MissionStartRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Mission.MissionStartResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Mission/Start", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Mission.MissionStartResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void FinishMission(ThriftProtocol.Mission.MissionFinishRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Mission.MissionFinishResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Mission/Finish", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Mission.MissionFinishResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void SetEquipment(string type, ThriftProtocol.Equipment.SetEquipmentRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Equipment.SetEquipmentResponse> cb)
    {
        // The path is built by appending type, so type "X" gives "/Equipment/SetX".
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Equipment/Set"+type, request);
        gameRequestParams.FatalOnError = true;

        requestQueue.SendRequest<ThriftProtocol.Equipment.SetEquipmentResponse>(gameRequestParams, (err, response) => {
            // On success the returned equipment map replaces the cached profile's map and goes
            // through UpdateUserProfile so profile listeners see it; cb runs afterwards on both
            // success and error.
            if (err == null) {
                Singleton<UserProfileManager>.Instance.UserProfile.EquipmentByCharacterId = response.EquipmentByCharacterId;
                Singleton<UserProfileManager>.Instance.UpdateUserProfile(Singleton<UserProfileManager>.Instance.UserProfile);
            }
            cb(err, response);
        });
    }

    public void UpgradeGear(ThriftProtocol.Equipment.UpgradeGearRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Equipment.UpgradeGearResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Equipment/Upgrade", request);
        gameRequestParams.FatalOnError = true;

        requestQueue.SendRequest<ThriftProtocol.Equipment.UpgradeGearResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    /// <summary>
    /// Reuses the upgrade-gear request and response types, sent to a different path.
    /// </summary>
    public void LevelUpCharacter(ThriftProtocol.Equipment.UpgradeGearRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Equipment.UpgradeGearResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Equipment/UpgradeCharacter", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Equipment.UpgradeGearResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void EvolveCharacter(ThriftProtocol.Equipment.EvolveCharacterRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Equipment.EvolveCharacterResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Equipment/EvolveCharacter", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Equipment.EvolveCharacterResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void GachaSpin(ThriftProtocol.GachaSpinRequest request, Action<ThriftProtocol.Error, ThriftProtocol.GachaSpinResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Gacha/2/Spin", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.GachaSpinResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void UnlockCharacter(ThriftProtocol.Equipment.UnlockCharacterRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Equipment.UnlockCharacterResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Equipment/UnlockCharacter", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Equipment.UnlockCharacterResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    /// <summary>
    /// Returns a whole UserProfileResponse, but unlike SetEquipment nothing is applied to the
    /// cached profile here.
    /// </summary>
    public void SellGear(ThriftProtocol.Equipment.SellGearRequest request, Action<ThriftProtocol.Error, ThriftProtocol.UserProfileResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Equipment/SellGear", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.UserProfileResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void ConsumeCurrency(ThriftProtocol.ConsumeCurrencyRequest request, Action<ThriftProtocol.Error, ThriftProtocol.ConsumeCurrencyResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Equipment/ConsumeCurrency", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.ConsumeCurrencyResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    /// <summary>
    /// The refreshed profile is only passed to cb and not stored by this method.
    /// </summary>
    public void RefreshUserProfile(ThriftProtocol.GetRequest request, Action<ThriftProtocol.Error, ThriftProtocol.UserProfileResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Sync/UserProfile", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.UserProfileResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void CompleteIAPTransaction(ThriftProtocol.TransactionMessage request, Action<ThriftProtocol.Error, ThriftProtocol.TransactionMessage> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Bank/CloseIAP", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.TransactionMessage>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void ClaimGift(ThriftProtocol.ClaimGiftRequest request, Action<ThriftProtocol.Error, ThriftProtocol.ClaimGiftResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Gift/ClaimOne", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.ClaimGiftResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void FacebookConnect(ThriftProtocol.FacebookConnectRequest request, Action<ThriftProtocol.Error, ThriftProtocol.FacebookConnectResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/FB/Connect", request);
        // Errors are built with FatalOnError false, the same as InvitesSent and PurchaseStoreItem
        // below.
        gameRequestParams.FatalOnError = false;
        
        requestQueue.SendRequest<ThriftProtocol.FacebookConnectResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void InvitesSent(ThriftProtocol.FacebookInviteRequest request, Action<ThriftProtocol.Error, ThriftProtocol.UserProfileResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/FB/Invite", request);
        gameRequestParams.FatalOnError = false;
        
        requestQueue.SendRequest<ThriftProtocol.UserProfileResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void PurchaseStoreItem(ThriftProtocol.Equipment.PurchaseCurrencyRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Equipment.PurchaseCurrencyResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Store/Purchase", request);
        gameRequestParams.FatalOnError = false;
        
        requestQueue.SendRequest<ThriftProtocol.Equipment.PurchaseCurrencyResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void DebugGiveCurrency(ThriftProtocol.Debug.ChangeCurrencyRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Debug.DebugResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Debug/ChangeCurrency", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Debug.DebugResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void DebugUnlockCharacters(ThriftProtocol.Debug.UnlockAllCharactersRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Debug.DebugResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Debug/UnlockAllCharacters", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Debug.DebugResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void DebugGiveEquipment(ThriftProtocol.Debug.AddAllEquipmentRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Debug.DebugResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Debug/AddAllEquipment", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Debug.DebugResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void DebugLevelCharacter(ThriftProtocol.Debug.SetCharacterLevelRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Debug.DebugResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Debug/SetCharacterLevel", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Debug.DebugResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    public void DebugAddGift(ThriftProtocol.Gift request, Action<ThriftProtocol.Error, ThriftProtocol.Debug.DebugResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Debug/AddGift", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Debug.DebugResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    /// <summary>
    /// The request body is itself an Error struct sent to the debug path.
    /// </summary>
    public void DebugSimulateError(ThriftProtocol.Error request, Action<ThriftProtocol.Error, ThriftProtocol.Debug.DebugResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Debug/SimulateError", request);
        gameRequestParams.FatalOnError = true;
        
        // Forwards to cb like the other wrappers, written as a block lambda.
        requestQueue.SendRequest<ThriftProtocol.Debug.DebugResponse>(gameRequestParams, (error, response) => {
            cb(error, response);
        });
    }

    public void DebugUnlockAllLevels(ThriftProtocol.GetRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Debug.DebugResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Debug/UnlockAllMissions", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Debug.DebugResponse>(gameRequestParams, (err, response) => cb(err, response));
    }

    /// <summary>
    /// Same debug pattern as the wrappers above, sent to the reset-account path.
    /// </summary>
    public void DebugResetAccount(ThriftProtocol.GetRequest request, Action<ThriftProtocol.Error, ThriftProtocol.Debug.DebugResponse> cb)
    {
        var gameRequestParams = new GameServer.GameRequestParams(serverSession, "/Debug/ResetAccount", request);
        gameRequestParams.FatalOnError = true;
        
        requestQueue.SendRequest<ThriftProtocol.Debug.DebugResponse>(gameRequestParams, (err, response) => cb(err, response));
    }
}
