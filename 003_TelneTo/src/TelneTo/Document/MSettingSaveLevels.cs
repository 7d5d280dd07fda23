using System;

namespace TelneTo.Document
{
    /// <summary>
    /// 設定を保存する単位
    /// </summary>
    [Flags]
    public enum MSettingSaveLevels
    {
        /// <summary>
        /// 保存しない
        /// </summary>
        None = 0,
        /// <summary>
        /// 常に保存しない
        /// </summary>
        NoSave = 1,
        /// <summary>
        /// 全体の設定として保存
        /// </summary>
        Global = 2,
        /// <summary>
        /// アプリケーション フォルダに保存
        /// </summary>
        Application = 4,
        /// <summary>
        /// 各データの表示設定を保持
        /// </summary>
        Document = 8,
        /// <summary>
        /// レイヤー単位での編集時の設定を保持
        /// </summary>
        Layer = 16,
        /// <summary>
        /// ユーザー単位で保存
        /// </summary>
        User = 32,
        /// <summary>
        /// このコンピューターに保存
        /// </summary>
        Local = 64,
        /// <summary>
        /// 常に保存
        /// </summary>
        SaveAlways = 128,
        /// <summary>
        /// 全体の設定として常に保存
        /// </summary>
        SaveGlobally = 256,
        /// <summary>
        /// プロジェクトとバンドルに保存
        /// </summary>
        SaveInProjectAndInBundles = 512,
    }
}
