namespace MUEngine.Implement
{
    /// <summary>
    /// Camera transition areas of a scene: on entering a level the main camera is told so
    /// (its components re-read their scene settings).
    /// </summary>
    internal class MUSceneCameraTransitionAreaMgr : MUSceneComponent
    {
        internal override void OnEnter()
        {
            MUBaseScene scene = Owner as MUBaseScene;
            if (scene != null && scene.Camera != null)
            {
                scene.Camera.EnterScene();
            }
        }
    }
}
