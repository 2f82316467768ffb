/*
 * Holds client state shared through static fields: server clients, two Config instances, screen
 * and game flags, chat and invite switches, and a UI queue. It also holds string codes for
 * messages, game events and items, plus helper routines. Encrypt and Decrypt work as a pair around
 * a three-digit key from RandomKey, which Encrypt appends and Decrypt reads back from the end.
 * FormatNum, SplitString and ArrToString handle display and delimited text, OpensCutFrame checks
 * frame boundaries in a receive queue, the LockWriterResource overloads remove entries under one
 * shared writer lock, and two switch tables map a GameID to an index or a player limit.
 */
using System;
using System.Collections;
using System.Threading; // khóa 1 chuoi
using UnityEngine.UI;
using System.IO;

public static class Global
{
    public static string Version = "1.9";

    public static string KindBuilt = "1";

    public static string PrivateKey = "";

    /// <summary>
    /// Starts null, as clientGAMEBAI does by default, so both must be checked until assigned.
    /// </summary>
    public static ClientGeneral clientGENERAL = null;

    public static ClientGameBAI clientGAMEBAI;

    /// <summary>
    /// Created empty at type initialization: URLConfig has to be assigned and LoadConfig or
    /// LoadConfigResource called before GetValueConfig can read anything. GameConfig is a separate
    /// instance with its own node and isLoaded flag.
    /// </summary>
    public static Config GenaralConfig = new Config();

    public static Config GameConfig = new Config();

    public static string IPAddressGameServer = "";

    public static int GameIDJoin = 0;

    public static int ServerGameID = 0;

    public static string GameAvatar = "";

    public static int NumWinner = 0;

    /// <summary>
    /// Starts at 1, the same number as SceneID.Lobby; being an int, it needs a cast to be compared
    /// with SceneID values.
    /// </summary>
    public static int Screen = 1; // màn hiện thời

    public enum SceneID { Lobby = 1, GameDetail = 2 }

    public static bool isJoinGameDetailScreen = false;

    /// <summary>
    /// AutoPos and autopos further down are two distinct fields, because C# names are case
    /// sensitive.
    /// </summary>
    public static string AutoPos = "";

    public static int TimeSystemCheck = 0;

    public static bool isReceiveMD = false;

    public static string autopos = "";

    public static int TimePLay = 0;


    public static string ListItemUse = "";
    public static string ListItemUseID = "";

    /// <summary>
    /// check bat tat am thanh
    /// </summary>
    public static bool isSoundable = true;

    // Allow Invite default is True
    public static bool AllowInvite = true;
    public static bool AllowInviteBang = true;

    public static bool BanViewChat = false;
    public static bool BanAllChat = false;

    public static double TotalJackpot = 0; //Tổng jackpot hệ thống

    // Backone quit
    public static bool isQuitGameBai = false;

    public static Manager _manager = new Manager();

    public static ArrayList QueueUI = new ArrayList();

    #region "KEY DEFINE"

    public delegate void CallbackFunction();

    /// <summary>
    /// These codes are "m" followed by digits, the GAME_ codes below are bare three-digit strings,
    /// the per-game event codes are five-digit strings and item codes start with "I", so the
    /// families cannot collide.
    /// </summary>
    public const string CheckLoginMK = "m001";
    public const string InfoGameServerMK = "m002";
    public const string WinGoldMK = "m007";
    public const string InfoLoginMK = "m008";
    public const string RegisterMK = "m009";
    public const string InfoXSDailyMK = "m087";
    public const string InfoXSHisBetMK = "m088";
    public const string XSBetDailyMK = "m089";
    public const string InfoXSHisBetByDateOpenMK = "m090";
    public const string InfoWinBonusDayMK = "m104";
    public const string UpdateWinBonusDayMK = "m105";
    public const string ReceiveGiftVIPMK = "m106";
    public const string InfoTimePlayInDayMK = "m083";

    //Code mk gui tien
    public const string InsertRequestIcoinManualMK = "m133";
    public const string IcoinManualSelectByPageIndexMK = "m134";
    public const string TranserCoinGetInfoReceiverMK = "m135";
    public const string TranserCoinCreateProcessMK = "m136";
    public const string TranserCoinSelectSENDRECEIVEByPageIndexMK = "m137";
    public const string TranserCoinSelectByIDMK = "m138";
    public const string TranserCoinUpdateConfirmMK = "m139";
    public const string CheckUnityVersionMK = "m153";

    public const string LUCKYNUMBERBONUSINMONTHMK = "m11001";
    public const string LUCKYNUMBEROWNERMK = "m11002";
    public const string LUCKYNUMBENUMCHOICEMK = "m11003";
    public const string LUCKYNUMBERCREATEMK = "m11004";

    public const string LUCKYNUMBEWHOATTENTMK = "m11005";

    //Mk dang nhap game BANG 	
    public const string BANG_INFOINVITEMK = "m1001";
    public const string BANG_CONFIRMINVITEMK = "m1002";
    public const string BANG_GETINFOMK = "m1003";
    public const string BANG_TOPEXPMONTHMK = "m1004";
    public const string BANG_TOPWINMK = "m1005";
    public const string BANG_TOPNOLOGINMK = "m1006";
    public const string BANG_TOPOUTWINMK = "m1007";
    public const string BANG_CUUOUTWINMK = "m1008";
    public const string BANG_INFOMEMBERBANGMK = "m1009";
    public const string BANG_ALLBANGMEMBERMK = "m1010";
    public const string BANG_TAITROBANGMK = "m1011";
    public const string BANG_CUUWINBANGMK = "m1012";
    public const string BANG_CUUCANHANMK = "m1013";
    public const string BANG_SENDMESSAGEMK = "m1014";
    public const string BANG_BANGVIENONLINEMK = "m1015";
    public const string BANG_HISTORYWINBANGMK = "m1016";
    public const string BANG_TOPDIEMGIAOLUUMK = "m1017";
    public const string BANG_InfoDiemGiaoLuuBangMK = "m1018";
    public const string BANG_LISTLOGOMK = "m1019";
    public const string BANG_CHANGELOGOMK = "m1020";
    public const string BANG_CHANGELOGOTUUPMK = "m1021";
    public const string BANG_DELETELOGOMK = "m1022";
    public const string BANG_LISTAVATARMK = "m1023";
    public const string BANG_DELETEAVATARMK = "m1024";
    public const string BANG_TOPTAITROMK = "m1025";
    public const string BANG_TOPWINMONTHMK = "m1026";
    public const string BANG_BIRTHDAYMK = "m1027";
    public const string BANG_ALLTOPMK = "m1028";
    public const string BANG_TOPEXPDAYMK = "m1029";
    public const string BANG_TOPWINADDDAY = "m1030";
    public const string BANG_UPDATEISPRIVATEFORUMMK = "m1031";
    public const string BANG_UPDATEHOTNEWSMK = "m1032";
    public const string BANG_ROIBANGMK = "m1033";

    //Mã khóa
    public const string GAME_CheckLoginMK = "001";
    public const string GAME_JoinBoardMK = "003";
    public const string GAME_WinnerMK = "004";
    public const string GAME_UserLeaveMK = "005";
    public const string GAME_QuitMK = "006";
    public const string GAME_BoardListMK = "007";
    public const string GAME_FailJoinBoardMK = "008";
    public const string GAME_ChatMK = "009";
    public const string GAME_SelectPosMK = "010";
    public const string GAME_FailSelectPosMK = "011";
    public const string GAME_InputBuySitMK = "012";
    public const string GAME_PlayMoveMK = "013";
    public const string GAME_MatchDataMK = "014";
    public const string GAME_MatchResultMK = "015";
    public const string GAME_StartMatchMK = "016";
    public const string GAME_UnStartMatchMK = "017";
    public const string GAME_StopMatchMK = "018";
    public const string GAME_PlayMoveErrorKey = "019";
    public const string GAME_PlaySmileMK = "021";
    public const string GAME_PUBPlayerMK = "022";
    public const string GAME_StandUpMK = "025";
    public const string GAME_TimeOverMK = "026";
    public const string GAME_NextUserMK = "027";
    public const string GAME_InvitePubMK = "031";
    public const string GAME_DataRuongMK = "034";
    public const string GAME_GetListWinnerFreeInviteMK = "032";

    //Moi dia chuong
    public const string GAME_PrivateInviteMK = "037";
    public const string GAME_ConfirmPrivateInviteMK = "038";
    public const string GAME_PUBJoinBoardMK = "039";
    public const string GAME_PUBLeaveBoardMK = "040";
    public const string GAME_PUBCreateBoardMK = "041";
    public const string GAME_PUBDeleteBoardMK = "042";
    public const string GAME_LockBoardMK = "043";
    // bàn đấu chủ phòng của phòng phải điền
    public const string GAME_KickOutMK = "046";
    //Chủ phòng chơi xong ra ngoài không cho đánh tiếp
    public const string GAME_ChangeOwnerMK = "049";

    public const string GAME_ProcessAfterStopMatchMK = "060";
    public const string GAME_FailJoinBoard2MK = "065";

    public const string GAME_PlayMoveNgoaiLeMK = "071";

    //DuaGem
    public const string GAME_DuaGemMK = "100";
    //EVENT GO CHEST

    public const string GAME_GoldChestGetInfoMK = "128";
    public const string GAME_GoldChestInfoBonusMK = "129";

    //PHOM
    //// Show thông báo phom lem sau khi bắn phom	//Use Database
    public const string PHOMUTronKhongThangKMK = "10100";
    //Show thông báo phom lem khi bắn phom	//Use Database
    public const string PHOMUKhanKhongThangKMK = "10101";
    //Thông báo phom lem khi khan	//Use Database
    public const string PHOMUKhongAnGaMK = "10102";
    //Hết ván - chia bài - có phỏm	//Use Database
    public const string PHOMChiaBaiXongCoPhomKMK = "10103";
    //Thông báo ăn chốt điểm khi úp	//Use Database
    public const string PHOMUAnChotThangKThangNgoiSaoMK = "10104";
    //File âm thanh có phỏm	//Use Database
    public const string PHOMUCoPhomKMK = "10105";
    //Thông báo úp đồng hòa	//Use Database
    public const string PHOMUDongHoaMK = "10106";
    //Thông báo phom lem khi bắn phom	//Use Database
    public const string PHOMSapHamKMK = "10107";
    //Thông báo úp Trừ điểm 	//Use Database
    public const string PHOMUTronThangKMK = "10108";
    //Thông báo úp Khan Trừ điểm	//Use Database
    public const string PHOMUKhanThangKMK = "10109";
    //Thông báo lấy điểm cao nhất trong tuần 	//Use Database
    public const string PHOMDIEMNVTUANMK = "10110";
    //Thông báo cho Top 5 thắng cuộc trong tuần 	//Use Database
    public const string PHOMTOP5NVTUANMK = "10111";
    //Úp đồng hòa nhưng không ăn gà, không ăn chốt, Use database
    public const string PHOMUDongHoaKoAnGaKoAnChotMK = "10112";

    //TIENLEN MIENNAM
    public const string TLMNGIETHEOMK = "10300";
    public const string TLMN3DOITHONGMK = "10301";
    public const string TLMNTUQUIMK = "10302";
    public const string TLMN4DOITHONGMK = "10303";
    public const string TLMNTHANGTRANG6DOIMK = "10304";
    public const string TLMNTUQUI2MK = "10305";
    public const string TLMNTHANG3BICHMK = "10306";
    public const string TLMNSANH3DENAMK = "10307";
    public const string TLMN5DOITHONGMK = "10308";
    public const string TLMNTOPTHANGTRANGMK = "10309";
    //CAO
    public const string CAOBATAYMK = "10600";
    public const string CAOSAMCOMK = "10601";
    public const string CAOTHANGBANGNUTMK = "10602";
    public const string CAO3VANLIENTIEPMK = "10603";
    //BINH
    public const string BINH2DENAMK = "10801";
    public const string BINH3THUNGMK = "10802";
    public const string BINH3SANHMK = "10803";
    public const string BINH6DOIMK = "10804";
    public const string BINH100CHIMK = "10805";
    public const string BINH2TUQUIMK = "10806";
    public const string BINH2THUNGPHASANHMK = "10807";
    public const string BINHDIEMMBTUANMK = "10808";
    public const string BINHTOP5TUANMK = "10809";
    public const string BINHDONGHOA13LAMK = "10810";
    public const string BINH4XAMMK = "10811";
    public const string BINH6PHEBONMK = "10812";
    public const string BINHDONGHOA12LAMK = "10813";

    //XITO
    public const string XITOTHUNGPHASANHMK = "10200";
    public const string XITOSANH8910JQMK = "10201";
    public const string XITOCUMK = "10202";
    public const string XITOTHUNGMK = "10203";
    public const string XITOTUQUIMK = "10204";
    public const string XITOMAUTHAUMK = "10205";
    public const string XITOZACHMK = "10206";
    public const string XITOTHUMK = "10207";
    public const string XITOXAMMK = "10208";
    public const string XITOSANHMK = "10209";

    public const string Value_DK = "P0P01";
    public const string NextPlayerKey = "nextP";
    public const string NumPlayerKey = "nP";
    public const string CardIDKey = "cID";
    public const string CommandKey = "CMD";
    public const string PlayerKey = "P";
    public const string CardsKey = "Cards";
    public const string FirstPlayerKey = "fP";
    public const string RemainCardKey = "rC";
    public const string CurrentPlayerKey = "CurP";
    public const string ChessKey = "Che";
    public const string CellKey = "Cel";

    //ITEM
    public const string I_WinGoldMK = "I001";
    public const string I_FreeTurnBackGDMK = "I002";
    public const string I_Phomx2MK = "I003";
    public const string I_Xitox2MK = "I004";
    public const string I_TLMNx2MK = "I005";
    public const string I_Phomx5MK = "I006";
    public const string I_Xitox5MK = "I007";
    public const string I_TLMNx5MK = "I008";
    public const string I_CAMCHATMK = "I011";
    public const string I_CAMAVATARMK = "I012";
    public const string I_ANMK = "I013";
    public const string I_PHOM1TrMK = "I014";
    public const string I_PHOM3TrMK = "I015";
    public const string I_PHOM5TrMK = "I016";
    public const string I_XITO3TrMK = "I017";
    public const string I_XITO5TrMK = "I018";
    public const string I_TLMN1TrMK = "I019";
    public const string I_TLMN3TrMK = "I020";
    public const string I_TLMN5TrMK = "I021";
    public const string I_BINH3TrMK = "I022";
    public const string I_BINH5TrMK = "I023";
    public const string I_CHANx2MK = "I024";
    public const string I_CHANx3MK = "I025";
    public const string I_CHANx5MK = "I026";
    public const string I_PHOM7TrMK = "I027";
    public const string I_PHOM10TrMK = "I028";
    public const string I_CHANx2DMK = "I029";
    public const string I_CHANx3DMK = "I030";
    public const string I_CHANx5DMK = "I031";
    public const string I_CHANx10MK = "I032";
    public const string I_PHOM20TrMK = "I033";
    public const string I_TLMN10TrMK = "I034";
    public const string I_TLMN20TrMK = "I035";
    public const string I_CAO10TrMK = "I036";
    public const string I_CAO20TrMK = "I037";
    public const string I_PHOM30TrMK = "I038";
    public const string I_PHOM40TrMK = "I039";
    public const string I_PHOM50TrMK = "I040";

    /// <summary>
    /// Returns a zero-padded three-digit string from "000" to "255". Next(500) yields 0 to 499, and
    /// the byte cast keeps the low eight bits, so larger values wrap: 300 becomes 44 and is
    /// returned as "044". The generator is seeded from a sum built from the current hour, minute,
    /// second and millisecond.
    /// </summary>
    public static string RandomKey()
    {
        string RdKey = "";

        byte TimerKey = (byte)(new Random((DateTime.Now.Hour * 60 + DateTime.Now.Minute * 60 + DateTime.Now.Second * 60 + DateTime.Now.Millisecond)).Next(500));
        RdKey = TimerKey + "";

        // A byte has at most three digits, so only one- and two-digit results need padding: 7
        // becomes "007", 44 becomes "044".
        if (RdKey.Length == 1)
            RdKey = "00" + RdKey;
        else if (RdKey.Length == 2)
            RdKey = "0" + RdKey;

        return RdKey;
    }

    /// <summary>
    /// Turns each character into three digits and appends the key, so the output is three times the
    /// input length plus three. For 'A' (65) with key "044", 65 + 50 + 44 = 159, which is rotated
    /// to "915", so "A" becomes "915044".
    /// </summary>
    public static string Encrypt(string srcStr)
    {
        string desStr = "";
        string key = RandomKey();

        for (int i = 0; i < srcStr.Length; i++)
        {
            // A char plus an int gives an int, so this is the numeric sum and not a concatenation.
            // The sum is at least 50, so it never has a single digit, and the three positions read
            // below assume it stays at most 999.
            string str = (srcStr[i] + 50 + int.Parse(key)) + "";
            if (str.Length == 2)
                str = "0" + str;

            // Moves the last digit to the front, so "159" becomes "915"; Decrypt reads positions
            // 1, 2, 0 to restore the order.
            string tmp = "";
            tmp += str[2].ToString();
            tmp += str[0].ToString();
            tmp += str[1].ToString();

            desStr += tmp;
        }

        return desStr + key;
    }

    /// <summary>
    /// Expects Encrypt's layout: groups of three digits followed by the three-digit key. Each group
    /// such as "915" is reordered to "159", and 159 - 50 - 44 = 65 gives 'A'. A string shorter than
    /// three characters, or non-digit groups, raise an exception inside the try that reaches the
    /// caller.
    /// </summary>
    public static string Decrypt(string srcStr)
    {
        try
        {
            string desStr = "";

            string key = srcStr.Substring(srcStr.Length - 3, 3) ?? "";

            for (int i = 0; i < srcStr.Length - 3; i += 3)
            {
                string temp_str = srcStr.Substring(i, 3);
                char c = Convert.ToChar(int.Parse("" + temp_str[1] + temp_str[2] + temp_str[0]) - 50 - int.Parse(key));

                desStr += c;
            }

            return desStr;
        }

        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Formats an integer string with a dot every three digits from the right, keeps a leading
    /// minus and drops everything from the first '.'. For "-1234567.89": sign "-", digits
    /// "1234567", the reversed pass builds "765.432.1" and reversing gives "-1.234.567". It expects
    /// a minus only as the first character, and an empty string returns empty.
    /// </summary>
    public static string FormatNum(string s)
    {
        string desStr = "";
        string sign = "";
        if (s.IndexOf("-") != -1)
        {
            sign = "-";
            s = s.Substring(1, s.Length - 1);
        }
        if (s.IndexOf(".") != -1)
            s = s.Substring(0, s.IndexOf("."));

        // count starts at -1, so the first three digits from the right pass unchanged and the
        // fourth, seventh and so on get a dot before them in the reversed string.
        int count = -1;
        for (int i = 0; i < s.Length; i++)
        {
            count++;
            if (count == 3)
            {
                count = 0;
                desStr = desStr + "." + s.Substring(s.Length - (i + 1), 1);
            }
            else
                desStr += s.Substring(s.Length - (i + 1), 1);
        }

        string result = "";
        for (int i = 0; i < desStr.Length; i++)
        {
            result += desStr.Substring(desStr.Length - (i + 1), 1);
        }

        return sign + result;
    }

    /// <summary>
    /// True when no frame in the receive queue is open and the piece ends in the start of a
    /// "&lt;Data&gt;" tag that a read cut, e.g. "&lt;Da"; that start opens the next frame.
    /// </summary>
    public static bool OpensCutFrame(ArrayList queue, string piece)
    {
        // The last queued entry counts as closed when it contains "</Data>" anywhere. Only the
        // text from the last '<' is tested, ordinally: a piece ending "</Data><Da" gives "<Da", a
        // prefix of "<Data>", so the result is true; a piece ending "</Data>" gives "</Data>",
        // which is not, so false. A full "<Data>" at the end also matches.
        return (queue.Count == 0 || queue[queue.Count - 1].ToString().IndexOf("</Data>") > -1) && piece.LastIndexOf("<") > -1
            && "<Data>".StartsWith(piece.Substring(piece.LastIndexOf("<")), StringComparison.Ordinal);
    }

    /// <summary>
    /// Splits on every occurrence of strSplit and keeps empty fields at either end. "a,b," with ","
    /// gives "a", "b", ""; ",a" gives "", "a"; text without the delimiter comes back as a
    /// one-element list.
    /// </summary>
    public static ArrayList SplitString(string str, string strSplit)
    {
        try
        {
            ArrayList arrList = new ArrayList();

            int j = str.IndexOf(strSplit);

            // A delimiter at position 0 yields a leading empty field and is cut off. j stays 0, so
            // the not-found return below is skipped even when no delimiter remains.
            if (j == 0)
            {
                arrList.Add("");
                str = str.Substring(j + strSplit.Length);
            }

            if (j == -1)
            {
                arrList.Add(str);
                return arrList;
            }

            j = str.IndexOf(strSplit);

            while (j != -1)
            {
                string strTemp = str.Substring(0, j);

                arrList.Add(strTemp);

                str = str.Substring(j + strSplit.Length);

                j = str.IndexOf(strSplit);
            }

            // Adds the text after the last delimiter as the final field; it is empty when the
            // string ended in a delimiter.
            if (arrList.Count > 0)
                arrList.Add(str);

            return arrList;
        }

        catch (Exception ex)
        {
            throw ex;
        }
    }

    //Lock Reader/Writer
    private static ReaderWriterLock rwLock = new ReaderWriterLock();

    /// <summary>
    /// Removes a Hashtable key while holding the writer side of rwLock, waiting without a timeout
    /// (-1). The finally releases the lock even if Remove throws, and the outer catch then discards
    /// the exception, so a failed removal returns normally. Both overloads share one lock, so their
    /// removals never overlap.
    /// </summary>
    public static void LockWriterResource(Hashtable obj, object keys)
    {
        try
        {
            rwLock.AcquireWriterLock(-1);

            try
            {
                obj.Remove(keys);
            }

            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }

        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same pattern for an ArrayList, whose Remove deletes only the first element equal to obj and
    /// does nothing when none matches.
    /// </summary>
    public static void LockWriterResource(ArrayList arr, object obj)
    {
        try
        {
            rwLock.AcquireWriterLock(-1);

            try
            {
                arr.Remove(obj);
            }

            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }

        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Joins items by prefixing each with the separator and then removing the first character: [3,
    /// 5] with "," builds ",3,5" and returns "3,5". Exactly one character is removed, matching a
    /// single-character separator; an empty list gives "".
    /// </summary>
    public static string ArrToString(ArrayList arr, string charPhanCach)
    {
        string str = "";

        for (int i = 0; i < arr.Count; i++)
            str = str + charPhanCach + arr[i].ToString();

        if (str != "") str = str.Remove(0, 1);

        return str;
    }

    /// <summary>
    /// Maps a GameID through a fixed table; IDs not listed, such as 5, return 0, the same result as
    /// GameID 1.
    /// </summary>
    public static int GetIDIConGameFace(int GameID)
    {
        switch (GameID)
        {
            case 1:
                return 0;
            case 19:
                return 1;
            case 29:
                return 2;
            case 28:
                return 3;
            case 27:
                return 4;
            case 30:
                return 5;
            case 23:
                return 10;
            case 24:
                return 9;
            case 6:
                return 6;
            case 8:
                return 7;
            case 2:
                return 8;
            case 10:
                return 11;
            case 9:
                return 12;
        }

        return 0;
    }

    // lấy số lượng tối đa theo GameID
    public static int GetMaxPlayer(int GameID)
    {
        // Games 1, 8, 9 and 19 allow 4, game 6 allows 8, game 2 allows 5 and game 10 allows 7. Any
        // other ID returns 0, including 23, 24 and 27 to 30, which GetIDIConGameFace does map.
        switch (GameID)
        {
            case 1:
            case 8:
            case 9:
            case 19:
                return 4;

            case 6:
                return 8;

            case 2:
                return 5;

            case 10:
                return 7;
        }

        return 0;
    }
}
#endregion "KEY DEFINE"
