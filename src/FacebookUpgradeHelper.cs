/*
 * Chains a Facebook login, a Graph request for the player's profile, a Mobage account upgrade and
 * a server connect call through nested callbacks, and exposes the whole chain as a coroutine that
 * waits until it ends. Every branch of the chain, on failure or success, sets one shared flag that
 * ends the wait. A Graph or upgrade failure is logged and logs out of Facebook, while a server
 * error is only logged. A full success shows the thank-you popup.
 */
using System;
using LitJson;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class FacebookUpgradeHelper
{
	public static IEnumerator AttemptFacebookUpgrade()
	{			
		// Captured by the callbacks below and polled by the loop at the end, so it is the only
		// link between the asynchronous chain and the coroutine.
		bool done = false;
		FB.Login("email", 
			(result) => 
		{			
			if(FB.IsLoggedIn)
			{
				string playerId = Singleton<UserProfileManager>.Instance.UserProfile.UserStats.FacebookId;
				
				JsonData facebookProfile = null;
				
				Dictionary<string,string> qParams = new Dictionary<string, string>{{"fields", "picture,id,first_name,last_name"}};
				
				FB.API ("/me", Facebook.HttpMethod.GET, (resultGraph) => 
					{
						if(resultGraph.Error != null)
						{
							Log.Error(resultGraph.Error);
							FB.Logout();
							done = true;
						}
						else
					{
						facebookProfile = JsonMapper.ToObject(resultGraph.Text);
							
							string id = (string)facebookProfile["id"];
							string firstName = (string)facebookProfile["first_name"];
							string lastName = (string)facebookProfile["last_name"];
							// The fields query asks for picture, whose URL sits under picture,
							// then data, then url in the returned JSON.
							string facebookPhoto = (string)facebookProfile["picture"]["data"]["url"];
						string accessToken = FB.AccessToken;
							
							// Keys and values pair up by position, so both lists must keep the
							// same order and length.
							List<string> paramKeys = new List<string>{"UPGRADE_TYPE","FACEBOOK_ID","FACEBOOK_TOKEN","FIRST_NAME","LAST_NAME","PHOTO"};
						List<string> paramVals = new List<string>{ "facebook", id, accessToken, firstName, lastName, facebookPhoto};
							
							Mobage.Auth.executeUserUpgradeWithParams (
																	paramKeys,
																	paramVals,
								(Mobage.CancelableAPIStatus status, Mobage.Error error) =>
								{
									if(status == Mobage.CancelableAPIStatus.Complete)
								{
									ThriftProtocol.FacebookConnectRequest request = new ThriftProtocol.FacebookConnectRequest();
									request.AccessToken = FB.AccessToken;
									Singleton<SessionManager>.Instance.FacebookConnect(request, 
										(ThriftProtocol.Error serverError, ThriftProtocol.FacebookConnectResponse response) =>
									{
										if(serverError != null)
										{	
											Debug.LogError(serverError);
										}
										else
										{
											ShowThankYouDialog();
										}
										done = true;
									});
									
								}
								else
								{
									FB.Logout();
									Debug.LogError("Mobage Upgrade failed: " + error);
									done = true;
								}
								}
							);
						}
					}
				, qParams);
			}
			else
			{
				done = true;
			}
		});
		
		// Yields one frame at a time until a callback marks the flow finished.
		while(!done)
		{
			yield return 0;
		}
	}
	
	public static void ShowThankYouDialog(System.Action okAction = null)
	{
		StandardPopupDataModel dataModel = StandardPopupDataModel.Ok("Thank you!", "Thanks for connecting to Facebook!  Check the Inbox for a reward!", okAction, StandardPopupDataModel.StandarPopupType.Normal);
		PopupManager.Show(dataModel);
	}
}
