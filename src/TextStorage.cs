/*
 * Central store of user-facing Korean text, grouped into regions for the loading screen, the menu
 * screen, shared errors and the reward box. It also holds item and skill descriptions and store
 * messages. Everything is const except item_comment, which is a static readonly array read by
 * position.
 */
using UnityEngine;

public static class TextStorage {
    #region 로딩화면
    public const string CheckVersion = "버전 확인중입니다.";
    public const string PleaseConnect = "로그인이 필요 합니다.";
    public const string ConnectGoogle = "구글 서비스에 접속 중입니다.";    
    public const string ConnectSuccess = "서비스 접속에 성공하였습니다.";
    public const string ConnectFail = "서비스 접속에 실패했습니다.";
    public const string DataLoading = "게임정보를 불러오는 중입니다.";
    public const string DataLoadFinish = "데이터 로드 완료";
    #endregion

    #region 메뉴 화면
    public const string ApplicationQuit = "게임을 종료하시겠습니까";
    /// <summary>
    /// PlaymentOk, CharacterBuy and NeedGold begin with a space and embed \n line breaks, unlike
    /// most of the other menu messages.
    /// </summary>
    public const string PlaymentOk = " Gold의 결제가\n 완료 되었습니다.";
    public const string CharacterBuy = " Gold로\n 구매하시겠습니까";
    public const string NeedGold = " Gold가 부족합니다\n 충전하시겠습니까";
    public const string BuyOk = "구매가 완료 되었습니다.";
    public const string BuyFail = "구매에 실패 했습니다.";
    public const string ChangeOk = "캐릭터 변경을 완료 했습니다.";
    public const string ChangeFail = "캐릭터 변경에 실패 했습니다.";

    public const string HaveThis = "획득 완료";
    /// <summary>
    /// Unit suffixes for hours, minutes and seconds, with space kept as a separate separator
    /// constant.
    /// </summary>
    public const string hour = "시";
    public const string minute = "분";
    public const string second = "초";
    public const string space = " ";
	
    public const string WorldItem00 = "Take00";
    public const string WorldItem01 = "Take01";
    public const string WorldItem02 = "Take02";
    public const string WorldItem03 = "Take03";
    public const string WorldItem04 = "Take04";
    #endregion

    #region 공통
    public const string CheckNetWork = "네트워크 연결을\n확인하세요";
    public const string DbConnectError = "DataBase 연결을 실패 했습니다";
    #endregion

    #region 포상 상자
    /// <summary>
    /// Reward titles shown for each way of earning a box prize, followed by the notice shown once
    /// every box has been opened for the day.
    /// </summary>
    public const string FirstConnect = "첫 접속 축하금";
    public const string KaKaoTalk = "카카오톡 친구초대 포상금";
    public const string FaceBook = "페이스북 공유 포상금";
    public const string Web = "웹페이지 Open 포상금";
    public const string Prize = "당첨";
    public const string inPushCall = "푸쉬 알람 포상금";
    public const string OverBoxEvent = "모든 상자가 열렸습니다\n내일 다시 참여해주세요";
    #endregion

    public const string differentVersion = "새로운 업데이트가 있습니다.\n 업데이트 하시겠습니까(권장)";
    public const string cashError = "잘못된 방식으로 접근하셨습니다.\n 문의처 : http://www.game-studio.example";

    /// <summary>
    /// Six descriptions read by position, so reordering them changes which item each text
    /// describes.
    /// </summary>
    public static readonly string[] item_comment = { "주변의 돈을 끌어 모읍니다",
                                                    "자신의 체력을 1 회복합니다",
                                                    "부스터 충전이 2배 빨라집니다",
                                                    "장애물 피해를 1회 방어합니다",
                                                    "획득 골드가 2배가 됩니다",
                                                    "100단계까지 한번에 이동합니다"
                                                    };

    public const string skill_boost_100 = "100 단계까지 단숨에 이동!";
    /// <summary>
    /// Strings containing {0} are string.Format templates that take a use count; skill_boost_100
    /// has no placeholder.
    /// </summary>
    public const string skill_BOOST_MAX_GO = "MAX 부스터를 {0}번 발동!";
    public const string skill_SHEIDE = "SHEIDE를 {0}번 사용!";
    public const string skill_RECOVERY = "체력회복을 {0}번 사용!";
    public const string skill_BOOST_UP = "부스터 충전 2배를 {0}번 사용!";
    public const string skill_MONEY_UP = "GOLD 획득 2배를 {0}번 사용!";
    public const string skill_MAGNET = "자석 효과를 {0}번 사용!";

    /// <summary>
    /// Messages for the item store: a note that purchases apply only to the current game,
    /// insufficient gold, a character that already has a skill, and a restriction for one-HP
    /// characters.
    /// </summary>
    public const string itemStorDefulat = "구매하신 아이템은 현재 게임에서만 적용됩니다";
    public const string itemStorGoldOver = "소지금이 부족합니다";
    public const string itemStorHasSkill = "캐릭터의 스킬이 존재합니다";
    public const string itemHpZero = "체력'1'의 캐릭터는 사용할수 없습니다";   
}
