/*
 * Sends a Facebook app request inviting friends, limited to one attempt per second across all
 * instances by a static timestamp. The SDK's result JSON supplies the chosen recipient ids, which
 * go to SessionManager.InvitesSent with the current access token; on success each id is reported
 * to analytics under the player's user id.
 */
using System.Collections.Generic;
using FBWrapper;

using LitJson;

using Networks;
using Prime31;

using ThriftProtocol;

using UnityEngine;

using UnityEngine.SocialPlatforms;

using Error = ThriftProtocol.Error;

public class FacebookInviteButtonController : MonoBehaviour
{
    private static float lastInviteAttempt = 0;

    public void OnFacebookInvite()
    {
        // Example: a tap at 10.2 s records 10.2, a tap at 10.9 s is ignored, and one at 11.3 s
        // goes through.
        if (Time.realtimeSinceStartup - lastInviteAttempt > 1f)
        {
            lastInviteAttempt = Time.realtimeSinceStartup;

            FB.AppRequest(
                    message: "Join the battle!  Play Transformers!",
                    to: null,
                    filters: string.Empty,
                    excludeIds: null,
                    maxRecipients: null,
                    data: null,
                    title: "Invite your friends",
                    callback: OnInviteComplete);
        }
    }

    void OnInviteComplete(FBResult result)
    {
        // An SDK error ends handling here, so nothing reaches the server.
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }
        else
        {
            if (result.Text != null)
            {
                JsonData json = JsonMapper.ToObject(result.Text);
                JsonData to = json["to"];
                // Only an array-valued "to" field leads to a server request; any other result
                // shape is dropped without a message.
                if (to != null && to.IsArray)
                {
                    List<string> ids = new List<string>();
                    for (int i = 0; i < to.Count; i++)
                    {
                        ids.Add(to[i].ToString());
                    }

                    FacebookInviteRequest inviteRequest = new FacebookInviteRequest();
                    inviteRequest.AccessToken = FB.AccessToken;
                    inviteRequest.TargetUsers = ids;

                    Singleton<SessionManager>.Instance.InvitesSent(inviteRequest, (error, response) =>
                    {
                        if (error != null)
                        {
                            Debug.LogWarning("INVITE ERROR: " + error);
                        }
                        else
                        {
                            // Analytics runs only after the server accepts the request, one event
                            // per invited id.
                            long userId = Singleton<UserProfileManager>.Instance.UserProfile.UserStats.UserId;
                            foreach (string id in inviteRequest.TargetUsers)
                            {
                                Singleton<TF2Analytics>.Instance.FacebookRequestSent_NewUser(userId, id);
                            }

                            Debug.Log("Invites sent to " + ids);
                        };
                    });
                }
            }
        }
    }
}
