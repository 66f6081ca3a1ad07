public partial class DelegateFactory
{
    /// <summary>
    /// Each static field below holds at most one delegate of its own signature. The field is shared
    /// across the whole process rather than per instance, and it stays null until code in
    /// DelegateFactory assigns it. Because it is private, only members of this partial class can
    /// read or write it.
    /// </summary>
    private static System.Action action;
    /// <summary>
    /// Field names spell out the delegate's type arguments in order, so this one takes a String
    /// first and a Texture2D second. Keep that pattern when adding a signature so every name stays
    /// unique and readable.
    /// </summary>
    private static System.Action<System.String, UnityEngine.Texture2D> actionStringTexture2D;
    private static UnityEngine.Events.UnityAction unityAction;
    private static System.Predicate<System.Int32> predicateInt;
    private static System.Action<System.Int32> actionInt;
    private static System.Comparison<System.Int32> comparisonInt;
    private static System.Func<System.Int32, System.Int32> funcIntInt;
    /// <summary>
    /// The types from here through the AudioClip callbacks are delegate types nested in UnityEngine
    /// classes rather than generic Action or Func types. A named delegate type is not assignable to
    /// another delegate type even with the same parameters, so each one needs its own field.
    /// </summary>
    private static UnityEngine.Camera.CameraCallback cameraCallback;
    private static UnityEngine.Application.LowMemoryCallback lowMemoryCallback;
    private static UnityEngine.Application.AdvertisingIdentifierCallback advertisingIdentifierCallback;
    private static UnityEngine.Application.LogCallback logCallback;
    private static UnityEngine.AudioClip.PCMReaderCallback pcmReaderCallback;
    private static UnityEngine.AudioClip.PCMSetPositionCallback pcmSetPositionCallback;
    /// <summary>
    /// GOGUI's EventDelegate.Callback is a named delegate type, so it cannot share a field with the
    /// plain System.Action above.
    /// </summary>
    private static GOGUI.EventDelegate.Callback eventDelegateCallback;
    private static System.AsyncCallback asyncCallback;
    private static UnityEngine.Canvas.WillRenderCanvases willRenderCanvases;
    private static System.Action<MUEngine.Entity> actionEntity;
    private static System.Action<System.String> actionString;
    /// <summary>
    /// Argument order follows the name: a List of Vector3 comes first, then two single Vector3
    /// values.
    /// </summary>
    private static System.Action<System.Collections.Generic.List<UnityEngine.Vector3>, UnityEngine.Vector3, UnityEngine.Vector3> actionVector3ListVector3Vector3;
    private static System.Action<UnityEngine.Vector3> actionVector3;
    private static System.Action<System.Single> actionSingle;
    private static System.Action<UnityEngine.Vector3, UnityEngine.Vector3> actionVector3Vector3;
    private static System.Action<System.Boolean, UnityEngine.AnimationClip[]> actionBooleanAnimationClipArray;
    private static System.Action<System.Boolean> actionBoolean;
    private static System.Action<UnityEngine.AnimationClip> actionAnimationClip;
    private static System.Action<UnityEngine.Vector3, UnityEngine.Vector3, UnityEngine.Vector3> actionVector3Vector3Vector3;
    private static System.Action<MUEngine.Entity, System.Int32> actionEntityInt;
    private static System.Action<UnityEngine.Camera> actionCamera;
    private static System.Action<System.Int32, System.Boolean, System.Boolean> actionIntBooleanBoolean;
    private static System.Action<System.Int32, System.String, System.Int32> actionIntStringInt;
    private static System.Action<System.String, UnityEngine.Object> actionStringObject;
    private static System.Action<System.String, System.String> actionStringString;
    private static System.Action<System.String, System.Byte[]> actionStringByteArray;
    private static System.Action<System.String, UnityEngine.AssetBundle> actionStringAssetBundle;
    private static System.Action<System.Int32, System.Single> actionIntSingle;
    private static System.Action<System.String, System.Single> actionStringSingle;
    /// <summary>
    /// Two delegate types share the name VoidDelegate, one nested in EventTriggerListener and one
    /// in EventTriggerDargClickListener. They are different types, so they are kept in separate
    /// fields.
    /// </summary>
    private static GOGUI.EventTriggerListener.VoidDelegate eventTriggerVoidDelegate;
    private static System.Action<UnityEngine.GameObject, System.Single, System.Boolean> actionGameObjectSingleBoolean;
    private static GOGUI.EventTriggerDargClickListener.VoidDelegate dragClickVoidDelegate;
    private static GOGUI.EventTriggerListener.VectorDelegate eventTriggerVectorDelegate;
    private static GOGUI.EventTriggerListener.Vector2Delegate eventTriggerVector2Delegate;
    /// <summary>
    /// The UnityAction fields use UnityEngine.Events delegate types, which are distinct from
    /// System.Action with the same arguments.
    /// </summary>
    private static UnityEngine.Events.UnityAction<System.Boolean> unityActionBoolean;
    private static UnityEngine.Events.UnityAction<System.String> unityActionString;
    private static System.Action<System.Boolean, System.Int32, UnityEngine.Color> actionBooleanIntColor;
    private static System.Action<MUGame.GameUIComponent> actionGameUIComponent;
    private static System.Action<System.Int32, System.String> actionIntString;
    private static UnityEngine.Events.UnityAction<System.Int32, System.String, MUGame.IGameChatUI> unityActionIntStringGameChatUI;
    private static UnityEngine.Events.UnityAction<MUGame.ItemUI> unityActionItemUI;
    private static UnityEngine.Events.UnityAction<System.Int32, System.Int32> unityActionIntInt;
    private static UnityEngine.Events.UnityAction<MUGame.ItemData> unityActionItemData;
    private static UnityEngine.Events.UnityAction<System.Int32> unityActionInt;
    private static System.Action<UnityEngine.GameObject> actionGameObject;
    /// <summary>
    /// This is the non-generic EventHandler, a different type from the generic EventHandler with
    /// StreamTransferProgressArgs below.
    /// </summary>
    private static System.EventHandler eventHandler;
    private static UnityEngine.RectTransform.ReapplyDrivenProperties reapplyDrivenProperties;
    private static MUGame.DownloadCallback downloadCallback;
    /// <summary>
    /// The next four fields use Aliyun.OSS types: a transfer-progress handler, plus Helper
    /// callbacks for putting an object, deleting one object and deleting several objects.
    /// </summary>
    private static System.EventHandler<Aliyun.OSS.StreamTransferProgressArgs> streamTransferProgressHandler;
    private static Aliyun.OSS.Helper.OnPutObject onPutObject;
    private static Aliyun.OSS.Helper.OnDeleteObject onDeleteObject;
    private static Aliyun.OSS.Helper.OnDeleteObjects onDeleteObjects;
    /// <summary>
    /// These ARKit-related fields use types from the UnityEngine.XR.iOS namespace, so this class
    /// only compiles where that namespace is available.
    /// </summary>
    private static System.Action<UnityEngine.XR.iOS.ARPlaneAnchorGameObject> actionARPlaneAnchorGameObject;
    private static System.Action<UnityEngine.Vector3, UnityEngine.Quaternion> actionVector3Quaternion;
    private static System.Action<UnityEngine.Transform> actionTransform;
    private static System.Action<UnityEngine.XR.iOS.ARPlaneAnchor> actionARPlaneAnchor;
    private static UnityEngine.Events.UnityAction<System.String, System.String, System.String, System.String> unityActionStringStringStringString;
    private static UnityEngine.Events.UnityAction<System.String, System.String> unityActionStringString;
    // 给一个初始化的入口
    public static void Init()
    {
        // Init does no work of its own and simply forwards to Register. Setup changes belong in
        // Register, and callers only need this single entry point.
        Register();
    }
}
