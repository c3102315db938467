/*
 * Compile-time constants shared by the game. They cover ad unit IDs, server endpoints, store and
 * policy links, tweet text, the banner layout threshold, sound effect numbers, game timing and
 * balance values, and local save keys. TitleController builds its new-release request from
 * DB_NEWRELEASE plus APP_ID. It compares the canvas height with BANNER_DISPSIZE_TITLE, passes
 * SE_BUTTON to SoundManager.PlaySE, and reads and writes APP_COUNT and POLICY_OK through
 * PlayerPrefs. Because these are const, code that uses them takes the value at compile time, so a
 * change here needs a rebuild of every assembly that uses it.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// ゲーム定数
    /// </summary>
    public static class Define
    {
        //AdmobのID
        public const string AD_BANNER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        public const string AD_INST_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";



        /// <summary>
        /// DB通信関係
        /// </summary>

        //ランキング
        public const string DB_NEWRELEASE = "https://gameserver.example/getNewRelease.php";
        public const string DB_NAMEADD = "https://gameserver.example/rankingNameUpdate.php";
        public const string DB_GETRANKING = "https://gameserver.example/rankingSelect.php";
        public const string DB_GETRANKING_WEEK = "https://gameserver.example/rankingSelectWeekly.php";
        public const string DB_SCOREUPDATE = "https://gameserver.example/rankingScoreUpdateWeekly.php";

        //バナ
        public const string DB_GETBANNER = "https://gameserver.example/getBannerURL.php";

        //ツイ
        public const string DB_GETTWEETURL = "https://gameserver.example/getTweetURL.php";

        /// <summary>
        /// 外部リンク関係
        /// </summary>
        public const string STORE_APPID = "com.example.catcake";
        /// <summary>
        /// TitleController.afterSE1 opens STORE_URL after the button sound has had 0.4 seconds to
        /// play.
        /// </summary>
        public const string STORE_URL = "http://www.publisher.example/library/all/tag/publisher/";
        public const string REVIEW_URL = "http://www.publisher.example/";
        public const string POLICY_URL = "http://gameserver.example/portal/policy/index.html";

        //ほんばん
        public const string APP_ID = "45";
        /// <summary>
        /// TitleController sends APP_ID as the aid query parameter and its own os_id as os, giving
        /// DB_NEWRELEASE + "?os=1&amp;aid=" + APP_ID.
        /// </summary>
        public const string DB_ID = "56";
        public const string DB_UNIT = "個";

        /// <summary>
        /// ツイート文関係
        /// </summary>
        public const string TWEETMSG1 = " #お仕事シリーズ #ゲームスタジオ";
        public const string TWEETMSG2 = " #catgame #gamestudio";
        public const string TWEETMSG_RES1 = "記録";
        public const string TWEETMSG_RES2 = "score";
        //単位は一旦同じなのでここからここでつぶしてます
        public const string TWEETMSG_TANI1 = "個";
        public const string TWEETMSG_TANI2 = "";
        public const string TWEETMSG_AFTER = "HP→http://studio.example/";

        /// <summary>
        /// バナー表示制御
        /// </summary>
        public const float BANNER_DISPSIZE_TITLE = 1080f;
        /// <summary>
        /// Both thresholds are 1080. TitleController raises the title image by 150 units when the
        /// canvas height is at or below the title value, so a 1080-high canvas is adjusted and a
        /// 1920-high one is not.
        /// </summary>
        public const float BANNER_DISPSIZE_RESULT = 1080f;
        //広告バナーのデフォルト高さ
        public const float AD_BANNER_SIZE = 112.5f;

        /// <summary>
        /// 音関係
        /// </summary>
        public const int SE_BUTTON = 0;
        /// <summary>
        /// Sound effect numbers passed to SoundManager.PlaySE run without gaps from SE_BUTTON at 0
        /// to SE_YOUSEI at 13. Two entries sharing a number would play the same sound.
        /// </summary>
        public const int SE_NEWRECORD = 1;
        public const int SE_ENDSE = 2;
        public const int SE_ENDJING = 3;
        public const int SE_CUTIN = 4;
        public const int SE_EAT = 5;
        public const int SE_GOKURI = 6;
        public const int SE_HUSEIKAI = 7;
        public const int SE_KIRAN = 8;
        public const int SE_MAKE = 9;
        public const int SE_MAKEBTN = 10;
        public const int SE_SEIKAI = 11;
        public const int SE_THEMECNG = 12;
        public const int SE_YOUSEI = 13;

        /// <summary>
        /// ゲーム時間
        /// </summary>
        public const float ALL_TIME = 45;
        public const float BONUS_TIME = 15;

        /// <summary>
        /// ゲームバランス関係
        /// </summary>
        //ケーキ出る速度
        public const float CAKE_GET_SPEED = 0.03f;
        //ボーナスケーキの出現の数
        public const int BONUS_CNT = 80;

        /// <summary>
        /// ローカルセーブ関係
        /// </summary>
        /// ユーザーID
        public const string UD_RANKING_UID = "RANKUID";
        /// <summary>
        /// 1位スコア
        /// </summary>
        public const string UD_1ST_SCORE = "1STSCORE";
        /// <summary>
        /// 2位スコア
        /// </summary>
        public const string UD_2ND_SCORE = "2NDSCORE";
        /// <summary>
        /// 3位スコア
        /// </summary>
        public const string UD_3RD_SCORE = "3RDSCORE";
        /// <summary>
        /// 起動カウント
        /// </summary>
        public const string APP_COUNT = "APPCNT";
        /// <summary>
        /// レビュー済み番号
        /// </summary>
        public const string REVIEW_NO = "REVIEWNO";
        /// <summary>
        /// These strings are local save keys. TitleController reads APP_COUNT and POLICY_OK with
        /// PlayerPrefs, where a missing key returns the given default of 0. Renaming a key string
        /// therefore makes values already saved under the old name unreachable, and they read as 0.
        /// </summary>
        public const string REVIEW_CNT = "REVIEWCNT";

        //ポリシー
        public const string POLICY_OK = "POLICYOK";

        //音OnOff
        public const string UD_SOUND_FLG = "SOUND_FLG";
    }
}
