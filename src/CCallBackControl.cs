/// <summary>
/// Declares enumerations for dialog text, dialog form and reply, access mode, setup items and
/// temporary dental data. None has explicit values, so every member counts up from 0 in declaration
/// order. Each member's number therefore depends on how many members come before it.
/// </summary>
public enum DialogTextID
{
    /// <summary>
    /// ID_WAR_MODIFYNOSELECT is 0, and the three ID_TEXT members follow as 1 to 3.
    /// </summary>
    ID_WAR_MODIFYNOSELECT,
    ID_TEXT_WAR_DELETENOSELECT,
    ID_TEXT_Q_DELETE,
    ID_TEXT_INFO_DELETE,
};

/// <summary>
/// YESNO is 0, YESNOCANCEL is 1 and OK is 2.
/// </summary>
public enum eDialogType
{
    /// <summary>はい/いいえ形式</summary>
    YESNO,

    /// <summary>はい/いいえ/キャンセル形式</summary>
    YESNOCANCEL,

    /// <summary>OK のみ</summary>
    OK,
};

/// <summary>
/// eDialogRet.OK is 3 while eDialogType.OK is 2, so casting between the two enums by number does
/// not carry OK across.
/// </summary>
public enum eDialogRet
{
    /// <summary>yes</summary>
    YES,

    /// <summary>no</summary>
    NO,

    /// <summary>cancel</summary>
    CANCEL,

    /// <summary>OK</summary>
    OK,
};

/// <summary>
/// Members are 0, 1 and 2; being internal, the type is not visible outside its assembly.
/// </summary>
internal enum eImFLAccess
{
    eAcc_OVERWRITE,
    eAcc_READONLY,
    eAcc_EXIST,
};

/// <summary>
/// 歯科設定の項目定義
/// </summary>
public enum eSetup
{
    /// <summary>
    /// eSetup_Id is 0, eSetup_ProjectName is 1 and eSetup_Factor is 2, so the score items start at
    /// 3.
    /// </summary>
    eSetup_Id,
    eSetup_ProjectName,
    eSetup_Factor,
    /// <summary>
    /// The A scores take values 3 through 38 and the B scores 39 through 74; adding or removing any
    /// one shifts every later member.
    /// </summary>
    eSetup_ScoreA_1,
    eSetup_ScoreA_2,
    eSetup_ScoreA_3,
    eSetup_ScoreA_4,
    eSetup_ScoreA_5,
    eSetup_ScoreA_6,
    eSetup_ScoreA_7,
    eSetup_ScoreA_8,
    eSetup_ScoreA_9,
    eSetup_ScoreA_10,
    eSetup_ScoreA_11,
    eSetup_ScoreA_12,
    eSetup_ScoreA_13,
    eSetup_ScoreA_14,
    eSetup_ScoreA_15,
    eSetup_ScoreA_16,
    eSetup_ScoreA_17,
    eSetup_ScoreA_18,
    eSetup_ScoreA_19,
    eSetup_ScoreA_20,
    eSetup_ScoreA_21,
    eSetup_ScoreA_22,
    eSetup_ScoreA_23,
    eSetup_ScoreA_24,
    eSetup_ScoreA_25,
    eSetup_ScoreA_26,
    eSetup_ScoreA_27,
    eSetup_ScoreA_28,
    eSetup_ScoreA_29,
    eSetup_ScoreA_30,
    eSetup_ScoreA_31,
    eSetup_ScoreA_32,
    eSetup_ScoreA_33,
    eSetup_ScoreA_34,
    eSetup_ScoreA_35,
    eSetup_ScoreA_36,
    eSetup_ScoreB_1,
    eSetup_ScoreB_2,
    eSetup_ScoreB_3,
    eSetup_ScoreB_4,
    eSetup_ScoreB_5,
    eSetup_ScoreB_6,
    eSetup_ScoreB_7,
    eSetup_ScoreB_8,
    eSetup_ScoreB_9,
    eSetup_ScoreB_10,
    eSetup_ScoreB_11,
    eSetup_ScoreB_12,
    eSetup_ScoreB_13,
    eSetup_ScoreB_14,
    eSetup_ScoreB_15,
    eSetup_ScoreB_16,
    eSetup_ScoreB_17,
    eSetup_ScoreB_18,
    eSetup_ScoreB_19,
    eSetup_ScoreB_20,
    eSetup_ScoreB_21,
    eSetup_ScoreB_22,
    eSetup_ScoreB_23,
    eSetup_ScoreB_24,
    eSetup_ScoreB_25,
    eSetup_ScoreB_26,
    eSetup_ScoreB_27,
    eSetup_ScoreB_28,
    eSetup_ScoreB_29,
    eSetup_ScoreB_30,
    eSetup_ScoreB_31,
    eSetup_ScoreB_32,
    eSetup_ScoreB_33,
    eSetup_ScoreB_34,
    eSetup_ScoreB_35,
    eSetup_ScoreB_36,
    /// <summary>
    /// eSetup_Division is 75, and eSetup_PicKind, the last member, is 86, for 87 members in all.
    /// </summary>
    eSetup_Division,
    eSetup_Rank,
    eSetup_Sort,
    eSetup_Match,
    eSetup_Bridge,
    /// <summary>
    /// eSetup_Ruler1 through eSetup_Ruler6 are 80 through 85.
    /// </summary>
    eSetup_Ruler1,
    eSetup_Ruler2,
    eSetup_Ruler3,
    eSetup_Ruler4,
    eSetup_Ruler5,
    eSetup_Ruler6,
    eSetup_PicKind,
};

/// <summary>
/// 歯科一時データの項目定義
/// </summary>
internal enum eTempDental
{
    /// <summary>
    /// eTemp_AIDkey is 0 and eTemp_AIDcode is 1, so the prefixed blocks start at 2.
    /// </summary>
    eTemp_AIDkey,
    eTemp_AIDcode,
    /// <summary>
    /// The D, B, P and C blocks hold 32 members each, at 2–33, 34–65, 66–97 and 98–129. Each block
    /// lists its suffixes in the same order: RU8 down to RU1, LU1 up to LU8, LD8 down to LD1, then
    /// RD1 up to RD8.
    /// </summary>
    eTemp_DRU8,
    eTemp_DRU7,
    eTemp_DRU6,
    eTemp_DRU5,
    eTemp_DRU4,
    eTemp_DRU3,
    eTemp_DRU2,
    eTemp_DRU1,
    eTemp_DLU1,
    eTemp_DLU2,
    eTemp_DLU3,
    eTemp_DLU4,
    eTemp_DLU5,
    eTemp_DLU6,
    eTemp_DLU7,
    eTemp_DLU8,
    eTemp_DLD8,
    eTemp_DLD7,
    eTemp_DLD6,
    eTemp_DLD5,
    eTemp_DLD4,
    eTemp_DLD3,
    eTemp_DLD2,
    eTemp_DLD1,
    eTemp_DRD1,
    eTemp_DRD2,
    eTemp_DRD3,
    eTemp_DRD4,
    eTemp_DRD5,
    eTemp_DRD6,
    eTemp_DRD7,
    eTemp_DRD8,
    eTemp_BRU8,
    eTemp_BRU7,
    eTemp_BRU6,
    eTemp_BRU5,
    eTemp_BRU4,
    eTemp_BRU3,
    eTemp_BRU2,
    eTemp_BRU1,
    eTemp_BLU1,
    eTemp_BLU2,
    eTemp_BLU3,
    eTemp_BLU4,
    eTemp_BLU5,
    eTemp_BLU6,
    eTemp_BLU7,
    eTemp_BLU8,
    eTemp_BLD8,
    eTemp_BLD7,
    eTemp_BLD6,
    eTemp_BLD5,
    eTemp_BLD4,
    eTemp_BLD3,
    eTemp_BLD2,
    eTemp_BLD1,
    eTemp_BRD1,
    eTemp_BRD2,
    eTemp_BRD3,
    eTemp_BRD4,
    eTemp_BRD5,
    eTemp_BRD6,
    eTemp_BRD7,
    eTemp_BRD8,
    eTemp_PRU8,
    eTemp_PRU7,
    eTemp_PRU6,
    eTemp_PRU5,
    eTemp_PRU4,
    eTemp_PRU3,
    eTemp_PRU2,
    eTemp_PRU1,
    eTemp_PLU1,
    eTemp_PLU2,
    eTemp_PLU3,
    eTemp_PLU4,
    eTemp_PLU5,
    eTemp_PLU6,
    eTemp_PLU7,
    eTemp_PLU8,
    eTemp_PLD8,
    eTemp_PLD7,
    eTemp_PLD6,
    eTemp_PLD5,
    eTemp_PLD4,
    eTemp_PLD3,
    eTemp_PLD2,
    eTemp_PLD1,
    eTemp_PRD1,
    eTemp_PRD2,
    eTemp_PRD3,
    eTemp_PRD4,
    eTemp_PRD5,
    eTemp_PRD6,
    eTemp_PRD7,
    eTemp_PRD8,
    eTemp_CRU8,
    eTemp_CRU7,
    eTemp_CRU6,
    eTemp_CRU5,
    eTemp_CRU4,
    eTemp_CRU3,
    eTemp_CRU2,
    eTemp_CRU1,
    eTemp_CLU1,
    eTemp_CLU2,
    eTemp_CLU3,
    eTemp_CLU4,
    eTemp_CLU5,
    eTemp_CLU6,
    eTemp_CLU7,
    eTemp_CLU8,
    eTemp_CLD8,
    eTemp_CLD7,
    eTemp_CLD6,
    eTemp_CLD5,
    eTemp_CLD4,
    eTemp_CLD3,
    eTemp_CLD2,
    eTemp_CLD1,
    eTemp_CRD1,
    eTemp_CRD2,
    eTemp_CRD3,
    eTemp_CRD4,
    eTemp_CRD5,
    eTemp_CRD6,
    eTemp_CRD7,
    eTemp_CRD8,
    /// <summary>
    /// eTemp_Date is 130, and the twelve trailing members run to eTemp_IMatchID at 141, for 142
    /// members.
    /// </summary>
    eTemp_Date,
    eTemp_Place,
    eTemp_Summary,
    eTemp_Match,
    eTemp_Sex,
    eTemp_Number,
    eTemp_Valid,
    eTemp_Name,
    eTemp_Kind,
    eTemp_AgeGroup,
    eTemp_BID,
    eTemp_IMatchID,
};
