// Part of the Social stand-in: the player, whose sign-in logs and answers false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    internal class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: Authenticate()");
            callback(false);
        }
    }
}
