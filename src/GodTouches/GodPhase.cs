using UnityEngine;

namespace GodTouches
{
    // 独自拡張のフレーム値
    public enum GodPhase                   
    {
        /// <summary>
        /// -1 means no touch. Began to Canceled use the same 0 to 4 order as Unity's TouchPhase.
        /// </summary>
        None = -1,          // 未操作
        Began = 0,          // タッチ開始
        Moved = 1,          // 移動開始
        Stationary = 2,     // 停止中
        Ended = 3,          // タッチ終了
        Canceled = 4,       // 何らかの障害でキャンセル
    }
}
