using System;
using System.Collections.Generic;
using Tanks.Models;
using UnityEngine;

public interface ISocialService 
{
    #region events
    //1 - AuthError , 0 - Success
    event Action <ISocialService, SocialInitializationState> InitializationFinished;
    /// <summary>
    /// LoginSucceed passes the service itself; LoginFail and LogoutSucceed carry no arguments.
    /// </summary>
    event Action<ISocialService> LoginSucceed;
    event Action LoginFail;
    event Action LogoutSucceed;
    /// <summary>
    /// GroupJoined passes a string id, but the error event passes nothing, so no failure detail.
    /// </summary>
    event Action<string> GroupJoined;
    event Action GroupJoinErrorOccured;
    #endregion

    #region "properties"
    /// <summary>
    /// is auth process was finished succesfully ?
    /// </summary>
    bool IsLoggedIn { get; }
    bool IsInitialized { get; }
    SocialPlatform Platform { get; }
    SocialCurrency   Currency { get; }
    Player  Player { get; }
    #endregion

    #region "methods"
    /// <summary>
    /// Login to social network
    /// </summary>
    void Login();
    /// <summary>
    /// Logout from social network
    /// </summary>
    void Logout();
    /// <summary>
    /// Get uid of the player.
    /// </summary>
    /// <returns>uid of the player.</returns>
    string Uid();
    string AvatarUrl();
    void InviteFriend();
    void ShowPayment(string item_id);
    /// <summary>
    /// Auth parameters as a string-to-string map; this interface fixes no keys.
    /// </summary>
    Dictionary<string, string> GetAuthParams();
	void PostNewLevelToWall();
    void Post(string text, Texture2D img);
    void PostAchievement(AchievementsIds.Id webAchievement, string text);
    List<string> GetFriendsAppUsersIds();
    void UpdateSocialActivity();
    void JoinGroup(string id);
    IEnumerable<SocialNetworkGroup> AllSocialGroups { get; }
    #endregion
}
