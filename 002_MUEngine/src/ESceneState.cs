/*
 * Internal scene load stages numbered 1 to 3, so no member is 0.
 */
namespace MUEngine
{
    enum ESceneState
    {
        //场景资源加载中
        SceneBundleLoading = 1,

        //场景加载中
        SceneLoading = 2,

        //场景加载完成
        SceneLoadingFinish = 3,
    }
}
