/*
 * Logs the device in as a guest when the player is not registered. Init starts a coroutine that
 * posts the device identifier and game id as JSON to the guest login endpoint. A status of
 * successful stores the returned access token in GameCenter.key. GameCenter.loading stays true for
 * the whole request and is cleared at the end whatever the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using UI;
using Dalsaza.Tool.Request;
using UnityEngine.UI;
using main;


namespace Dalsaza.system.Server
{
    public class UserController : MonoBehaviour
    {
        public const string url_Guest = "auth/login/guest";
        [Header("-> UI")]
        public GameObject registerPanel;
        public Button bazarR_btn;
        public Button myketR_btn;
        public void Init()
        {
            if (!GameCenter.IsRegister)
            {
                StartCoroutine(Guest());
            }
        }


        IEnumerator Guest()
        {
            GameCenter.loading = true;
            GameCenter.ConfigUSer configUser = new GameCenter.ConfigUSer
            {
                device_id = SystemInfo.deviceUniqueIdentifier,
                game_id = SpecialData.GameID
            };

            Post post = new Post();
            // The coroutine waits here until the request finishes before post.result is read.
            yield return post.Send(GameCenter.url_Main + url_Guest, JsonConvert.SerializeObject(configUser), "");

            // No reply (a failed request) or an empty one reads as a failed login.
            GameCenter.Root response = JsonConvert.DeserializeObject<GameCenter.Root>(post.result ?? "") ?? new GameCenter.Root();
            print(response.status);

            if (response.status == "successful")
            {
                GameCenter.key = response.data.access_token;
            }
            GameCenter.loading = false;
        }

    }

}
