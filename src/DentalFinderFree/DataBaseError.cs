/*
 * Maps numeric database error codes to Japanese user messages. Codes 103 to 112 each have their
 * own text, and 2003, 2004 and 2005 share one import-failure message. Any other code is passed to
 * the native library through IF.GetErrorMessage, and the text it returns gets "(DB Error)"
 * appended.
 */
namespace DentalFinderFree
{
    class DataBaseError
    {

        /// <summary>
        /// 名前:GetErrorMessage
        /// 引数:エラーコード
        /// 用途:エラーコードに対応するエラーメッセージの取得
        /// </summary>
        /// <param name="errorID">エラーコード</param>
        /// <returns>該当するエラーメッセージ</returns>
        public static string GetErrorMessage(int errorID)
        {
            // Codes listed here take precedence over the library's own wording; only unlisted
            // codes reach the default branch.
            switch (errorID)
            {
                case 103:
                    return "データベースが作成できませんでした。";

                case 104:
                    return "データベースを開始できませんでした。";

                case 105:
                    return "更新データの登録に失敗しました。\nデータベースは元のまま保存されます。";

                case 106:
                    return "データを元の状態に戻せませんでした。";

                case 107:
                    return "データの読み込みに失敗しました。";

                case 108:
                    return "該当データがありませんでした。";

                case 109:
                    return "データに誤りがあります。";

                case 110:
                    return "新規データの登録に失敗しました。";

                case 111:
                    return "修正データの更新に失敗しました。";

                case 112:
                    return "データベースは使用中です。";

                // These three import codes yield identical text, so the message alone cannot tell
                // them apart.
                case 2003:
                case 2004:
                case 2005:
                    return "インポートが異常終了しました。";

                default:
                    // For example, code 200 matches no case, so its text comes from the DLL, and
                    // the suffix marks which path produced it.
                    return IF.GetErrorMessage(errorID) + "(DB Error)";
            }
        }

    }

}
