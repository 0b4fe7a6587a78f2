/*
 * Declares the options type used to show an ad, a component that starts the ad service and shows
 * an ad on request, achievement id constants, and the enums the game uses for sound, items, game
 * state, weather, skills and payments. UnityAdsActivate initializes ads in Awake, and ADClick then
 * checks that its zone is ready before showing anything. Several enums are used as table or array
 * indices, so reordering their members changes every lookup that uses them.
 */
using System;
using UnityEngine.Advertisements;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Options object that ADClick fills in and hands to Advertisement.Show, with pause set to true
    /// and resultCallback receiving the ShowResult.
    /// </summary>
    public class ShowOptions
    {
        public bool pause { get; set; }
        public System.Action<ShowResult> resultCallback { get; set; }
    }
}

    public class UnityAdsActivate : MonoBehaviour
    {
        private static System.Action<ShowResult> it;
        /// <summary>
        /// On unsupported platforms neither precaching nor initialization happens, so ADClick's
        /// readiness check decides what it does.
        /// </summary>
        void Awake()
        {
            if (Advertisement.isSupported)
            {
                // Set before Initialize, so the precache setting is already in place when
                // initialization runs.
                Advertisement.allowPrecache = true;

                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
            }            
        }
        
        /// <summary>
        /// Shows an ad only when the default video-and-picture zone reports ready; otherwise it
        /// only logs a waiting message, and nothing is retried.
        /// </summary>
        public void ADClick()
        {
                if (Advertisement.isReady("defaultVideoAndPictureZone"))
                {
                    Advertisement.Show("defaultVideoAndPictureZone", new ShowOptions
                    {
                        pause = true,
             
                        resultCallback = result =>
                        {
                        // The result is only logged, so no outcome, whether finished, skipped or
                        // failed, changes game state here.
                        Debug.Log(result.ToString());
                        }
                    });
                }
                else
                {
                        Debug.Log("AD init waiting...");
                }
        }
    }




    // 게임플레이 구글 업적
    public class AchievementGoogle : MonoBehaviour
    {
        /// <summary>
        /// Achievement id strings, one per milestone; the LV constants go in steps of 1 up to LV10,
        /// steps of 10 up to LV100, then steps of 100 up to LV1000.
        /// </summary>
        public const string TUTORIAL_CLEAR = "CgkI9qyUqvkSEAIQBw";
        public const string CHARACTER_FIRST_CHANGE = "CgkI9qyUqvkSEAIQCA";
        public const string CHARACTER_FIRST_BUY = "CgkI9qyUqvkSEAIQCQ";
        public const string CHARACTER_FIRST_DIE = "CgkI9qyUqvkSEAIQCg";
        public const string PAID_FIRST_BUY = "CgkI9qyUqvkSEAIQCw";
        public const string GOLD_10000_ATTAIN = "CgkI9qyUqvkSEAIQDA";
        public const string GOLD_50000_ATTAIN = "CgkI9qyUqvkSEAIQDQ";
        public const string GOLD_100000_ATTAIN = "CgkI9qyUqvkSEAIQDg";
        public const string GOLD_200000_ATTAIN = "CgkI9qyUqvkSEAIQDw";
        public const string KAKAO_LINK_SHARE = "CgkI9qyUqvkSEAIQEA";
        public const string FACEBOOK_LINK_SHARE = "CgkI9qyUqvkSEAIQEQ";
        public const string RANKING_1ST_ATTAIN = "CgkI9qyUqvkSEAIQEg";
        public const string LV1_SUCCESS = "CgkI9qyUqvkSEAIQEw";
        public const string LV2_SUCCESS = "CgkI9qyUqvkSEAIQFA";
        public const string LV3_SUCCESS = "CgkI9qyUqvkSEAIQFQ";
        public const string LV4_SUCCESS = "CgkI9qyUqvkSEAIQFg";
        public const string LV5_SUCCESS = "CgkI9qyUqvkSEAIQFw";
        public const string LV6_SUCCESS = "CgkI9qyUqvkSEAIQGA";
        public const string LV7_SUCCESS = "CgkI9qyUqvkSEAIQGQ";
        public const string LV8_SUCCESS = "CgkI9qyUqvkSEAIQGg";
        public const string LV9_SUCCESS = "CgkI9qyUqvkSEAIQGw";
        public const string LV10_SUCCESS = "CgkI9qyUqvkSEAIQHA";
        public const string LV20_SUCCESS = "CgkI9qyUqvkSEAIQHQ";
        public const string LV30_SUCCESS = "CgkI9qyUqvkSEAIQHw";
        public const string LV40_SUCCESS = "CgkI9qyUqvkSEAIQIA";
        public const string LV50_SUCCESS = "CgkI9qyUqvkSEAIQIQ";
        public const string LV60_SUCCESS = "CgkI9qyUqvkSEAIQIg";
        public const string LV70_SUCCESS = "CgkI9qyUqvkSEAIQIw";
        public const string LV80_SUCCESS = "CgkI9qyUqvkSEAIQJA";
        public const string LV90_SUCCESS = "CgkI9qyUqvkSEAIQJQ";
        public const string LV100_SUCCESS = "CgkI9qyUqvkSEAIQJg";
        public const string LV200_SUCCESS = "CgkI9qyUqvkSEAIQJw";
        public const string LV300_SUCCESS = "CgkI9qyUqvkSEAIQKA";
        public const string LV400_SUCCESS = "CgkI9qyUqvkSEAIQKQ";
        public const string LV500_SUCCESS = "CgkI9qyUqvkSEAIQKg";
        public const string LV600_SUCCESS = "CgkI9qyUqvkSEAIQKw";
        public const string LV700_SUCCESS = "CgkI9qyUqvkSEAIQLA";
        public const string LV800_SUCCESS = "CgkI9qyUqvkSEAIQLQ";
        public const string LV900_SUCCESS = "CgkI9qyUqvkSEAIQLg";
        public const string LV1000_SUCCESS = "CgkI9qyUqvkSEAIQLw";
    }

    // 기본 사운드
    public enum BGM
    {
        MAIN,
        PLAY,
    }

    public enum GOLD_ITEM
    {
        /// <summary>
        /// COUNT comes last, so it equals the number of real items, 6, and can serve as an array
        /// length.
        /// </summary>
        MAGNET_UP,
        RECOVERY,
        BOOST_UP,
        SHEIDE,
        MONEY_UP,
        BOOST_100,
        COUNT
    }
    public enum GAME_STATE
    {
        /// <summary>
        /// COUNT is 4, the number of real states.
        /// </summary>
        START,
        PLAY,
        PAUSE,
        OVER,
        COUNT
    }


    // 캐릭터 대화
    public enum COMMENT_STATE
    {
        /// <summary>
        /// COUNT is 6, the number of real comment states.
        /// </summary>
        IDLE,
        PASS,
        DIE,
        BOOST,
        MENU,
        WEATHER,
        COUNT
    }

    // 메뉴 효과음 (메뉴 사운드 테이블 0~3행)
    public enum MENU
    {
        /// <summary>
        /// Implicit values run from MOUSE_CLICK = 0 to BAR_SLIDE = 3, matching the four table rows.
        /// </summary>
        MOUSE_CLICK,
        POP_UP,
        POP_CLOSE,
        BAR_SLIDE,
    }

    // 효과음 (값 = 효과음 테이블 행)
    public enum SFX
    {
        /// <summary>
        /// The remaining members count up from 0, so WEATHER_WIND is 11 and the table needs twelve
        /// rows.
        /// </summary>
        GOLD = 0,
        BREAK_SHIELD,
        EVEMY_HIT,
        GOLD_BOX,
        ITEM_PICKUP,
        PLAYER_DEATH,
        PRESENT_OPEN,
        PRESENT_ROLLET,
        WEATHER_FOG,
        WEATHER_RAIN,
        WEATHER_SNOW,
        WEATHER_WIND,
    }

    // 날씨 (값 = WeatherManager 프리팹 배열 인덱스, NONE 은 날씨 없음)
    public enum WEATHER
    {
        /// <summary>
        /// NONE takes 0, so WIND through FOG are 1 to 4.
        /// </summary>
        NONE,
        WIND,
        RAIN,
        SNOW,
        FOG,
    }

    // 플레이어 상태
    public enum PLAYER_STATE
    {
        NOMAL,
        BOOST,
        SWAMP,
        IMMOTAL,
    }

    // 캐릭터 스킬 (ItemIconName.skill_IconName[값 - 1])
    public enum SKILL
    {
        /// <summary>
        /// NONE is 0 and would give index -1, so it must be excluded before the icon lookup; for
        /// example MAGNET = 7 reads skill_IconName[6].
        /// </summary>
        NONE,
        BOOST_100,
        BOOST_MAX_GO,
        SHEIDE,
        RECOVERY,
        BOOST_UP,
        MONEY_UP,
        MAGNET,
    }

    // 월드 아이템
    public enum ITEM_STATE
    {
        MAGNET,
        RECOVERY,
        BOOST,
        SHEIDE,
        MONEY,
    }

    // 결제 상품 (PaymentMgr.payMoney 인덱스)
    public enum PAYMENT
    {
        /// <summary>
        /// LEVEL_1 is 0, so LEVEL_1 reads payMoney[0] and LEVEL_4 reads payMoney[3].
        /// </summary>
        LEVEL_1,
        LEVEL_2,
        LEVEL_3,
        LEVEL_4,
    }
