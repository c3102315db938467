//シングルトンの作成をおこなうスクリプトです。

namespace Welletec.Singleton
{
    /// <summary>
    /// Requires one method, OnSingletonInit, from each implementing type.
    /// </summary>
    public interface ISingleton
    {
        void OnSingletonInit();
    }
}
