/*
 * Wraps a Unity UI GameObject so that callers, including Lua-facing code, can read and write its
 * layout, visibility and custom data, and attach input callbacks. Init binds an instance to its
 * GameObject, caches its UIBehaviour component and then runs the OnInit hook. The Make, LMake and
 * CloneUI factories create instances, call Init and record them in a parent's child list, so
 * Dispose on a parent tears down the whole tree. Integer-keyed SetProperty and GetProperty casts
 * go to UIProperty and are dispatched to overridable Impl methods. Static lazy getters cache the
 * scene's UI root, camera and event system by object name.
 */
using LuaInterface;
using GOGUI;
namespace MUGame
{
    public class GameUIComponent:IComponentMaker,MUEngine.IGameUIComponent
    {
        /// <summary>
        /// Scene object names that the static getters below look up with GameObject.Find.
        /// </summary>
        public const string UI_CAMERA_NAME="UICamera";
        public const string UI_EVENTSYSTEM_NAME="EventSystem";
        public const string UI_ROOT_NAME="UI Root";
        /// <summary>
        /// Cached after the first lookup. Unity's overloaded == treats a destroyed object as null,
        /// so a destroyed cached object triggers a fresh Find.
        /// </summary>
        static UnityEngine.Transform uiRoot;
        static UnityEngine.Camera uiCamera;
        static UnityEngine.EventSystems.EventSystem uiEvent;
        public static UnityEngine.Transform UIRoot
        {
            get 
            {
                if(uiRoot==null)
                {
                    // GameObject.Find only returns active objects. If no active object has this
                    // name, the next line throws NullReferenceException.
                    var uiRootObj = UnityEngine.GameObject.Find(UI_ROOT_NAME);
                    
                    uiRoot = uiRootObj.transform;
                    // Keeps the root alive across scene loads, so the cached transform stays valid
                    // after a level change.
                    UnityEngine.GameObject.DontDestroyOnLoad(uiRootObj);
                }
                return uiRoot;
            }
        }
        public static UnityEngine.Camera UICamera
        {
            get
            {
                if(uiCamera==null)
                {
                    var obj = UnityEngine.GameObject.Find(UI_CAMERA_NAME);
                    // This has the same precondition as UIRoot: an active object named UICamera
                    // must exist. A found object without a Camera yields null, which is looked up
                    // again on the next access.
                    uiCamera = obj.GetComponent<UnityEngine.Camera>();
                }
                return  uiCamera;
            }
        }
        public static UnityEngine.EventSystems.EventSystem CurrentEvent
        {
            get
            {
                if(uiEvent==null)
                {
                    var obj = UnityEngine.GameObject.Find(UI_EVENTSYSTEM_NAME);
                    uiEvent = obj.GetComponent<UnityEngine.EventSystems.EventSystem>();
                }
                return uiEvent;
            }
        }

        /// <summary>
        /// Records that SetDragThreshold has been called at least once.
        /// </summary>
        private static bool mIsDragThresholdUpdated=false;
        public static void SetDragThreshold(int val)
        {
            mIsDragThresholdUpdated=true;
            // Writes to EventSystem.current rather than the cached uiEvent. The value is the pixel
            // distance a pointer must move before a drag begins.
            UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold=val;
        }

        #region basePropertyAndMethod

        public UnityEngine.GameObject gameObject{get;set;}

        /// <summary>
        /// Makes Widget search for its RectTransform only once. The flag stays true even when the
        /// search finds nothing, so a plain Transform object is not searched again until
        /// CleanProperties resets it.
        /// </summary>
        private bool mPropertyInited=false;
        private UnityEngine.RectTransform mWidget;
        public UnityEngine.RectTransform Widget
        {
            get{
                if(!mPropertyInited)
                {
                    InitProperty();
                }
                return mWidget;
            }
        }


        /// <summary>
        /// Passed to OnShow each time SetVisible switches the object on.
        /// </summary>
        public object Parameter{get;set;}
        private void InitProperty()
        {
            mPropertyInited=true;
            // Uses this class's own GetComponent, which falls back to the first RectTransform
            // found among descendants, inactive ones included, when the object itself has none.
            mWidget=GetComponent<UnityEngine.RectTransform>();
        }

        #endregion
        /// <summary>
        /// Created on the first AddChildComponent call. Dispose walks it to dispose the whole
        /// subtree.
        /// </summary>
        protected System.Collections.Generic.List<GameUIComponent> mChildren;
        public void AddChildComponent(GameUIComponent child)
        {
            if(mChildren==null)
            {
                mChildren=new System.Collections.Generic.List<GameUIComponent>();
            }
            mChildren.Add(child);
        }
	    /// <summary>
	    /// Returns an empty string when no GameObject is bound, for example after CleanProperties.
	    /// </summary>
	    public string Name{
            get{
                if(gameObject!=null)
                    return gameObject.name;
                else
                    return string.Empty;
            }
		}
		private LuaTable mLuaData;
        public LuaTable LuaData
        {
            set
            {
                mLuaData=value;
            }
            get
            {
                return mLuaData;
            }
        }
		private object mData;
        public object Data{
            set{
                mData=value;
            }
            get{
                return mData;
            }
        }
        #region WidgetProperty
        /// <summary>
        /// Cached transform for the X and Y fallback path, which is used when Widget is null.
        /// </summary>
        UnityEngine.Transform savedTransform;

        /// <summary>
        /// Shared by every instance. It is built from the "UI/Gray" shader on first access, and
        /// Unity's bool conversion rebuilds it if the material was destroyed.
        /// </summary>
        static UnityEngine.Material grayMaterial;
        protected UnityEngine.Material GrayMaterial
        {
            get{
                if (!grayMaterial)
                {
                    UnityEngine.Shader shader = UnityEngine.Shader.Find("UI/Gray");
                    grayMaterial = new UnityEngine.Material(shader);
                }
                return grayMaterial;
            }
        }
        /// <summary>
        /// With a RectTransform, X works in anchoredPosition, which is relative to the anchors.
        /// Without one, it works in localPosition. For example, anchoredPosition (10,20) with X=5
        /// becomes (5,20).
        /// </summary>
        public float X
        {
            get
            {
                if (Widget)
                {
                    return Widget.anchoredPosition.x;
                }
                else
                {
                    if (!savedTransform)
                        savedTransform = gameObject.transform;
                    return savedTransform.localPosition.x;
                }
            }
            set
            {
                if (Widget)
                {
					var pos=Widget.anchoredPosition;
                   	// The Vector3 is built with z 0 and converts implicitly to Vector2 on
                   	// assignment, so only x and y reach anchoredPosition.
                   	var temp = new UnityEngine.Vector3(value,pos.y);
                    Widget.anchoredPosition = temp;
                }
                else
                {
                    if (!savedTransform)
                   		savedTransform = gameObject.transform;
                    // Keeps y and z and replaces only x in the plain-Transform case.
                    var pos = savedTransform.localPosition;
                    var temp = new UnityEngine.Vector3(value, pos.y, pos.z);
                    savedTransform.localPosition = temp;
                }
            }
        }
        public float Y
        {
            get
            {
                if (Widget)
                {
                    return Widget.anchoredPosition.y;
                }
                else
                {
                    if (!savedTransform)
                        savedTransform = gameObject.transform;
                    return savedTransform.localPosition.y;
                }
            }
            set
            {
                if (Widget)
                {
					var pos=Widget.anchoredPosition;
                   	// Mirrors the X setter: x is kept and y is replaced, and the implicit Vector2
                   	// conversion drops z.
                   	var temp = new UnityEngine.Vector3(pos.x,value);
                    Widget.anchoredPosition = temp;
                }
                else
                {
                    if (!savedTransform)
                   		savedTransform = gameObject.transform;
                    var pos = savedTransform.localPosition;
                    var temp = new UnityEngine.Vector3(pos.x, value, pos.z);
                    savedTransform.localPosition = temp;
                }
            }
        }
        /// <summary>
        /// The getter reports rect.height, but the setter writes sizeDelta.y. The two agree when
        /// both vertical anchors coincide. With stretched anchors, sizeDelta is added to the anchor
        /// span: on a 100 px span, sizeDelta.y -20 gives a height of 80.
        /// </summary>
        public float Height
        {
            get
            {
                if (Widget)
                {
                    return Widget.rect.height;
                }
                return 0;
            }
            set
            {
                if (Widget)
                {
                    var val = Widget.sizeDelta;
                    Widget.sizeDelta = new UnityEngine.Vector2(val.x, value);
                }
            }
        }
        /// <summary>
        /// Reads and writes world-space eulerAngles, not local ones. Unity reports angles in 0–360,
        /// so setting -30 reads back as 330. Returns 0 without a RectTransform.
        /// </summary>
        public float RotaZ
        {
            get
            {
                if (Widget)
                {
                    return Widget.transform.eulerAngles.z;
                }
                return 0;
            }
            set
            {
                if (Widget)
                {
                    // Rebuilds the full angle vector so that x and y keep their current world
                    // values.
                    UnityEngine.Vector3 angle = Widget.transform.eulerAngles;
                    Widget.transform.eulerAngles = new UnityEngine.Vector3(angle.x , angle.y , value);
                }
            }
        }

        /// <summary>
        /// Works like RotaZ on the x axis. Unity may re-express an x rotation outside ±90 by
        /// changing y and z, so a read after a write can differ from the value set.
        /// </summary>
        public float RotaX
        {
            get
            {
                if (Widget)
                {
                    return Widget.transform.eulerAngles.x;
                }
                return 0;
            }
            set
            {
                if (Widget)
                {
                    UnityEngine.Vector3 angle = Widget.transform.eulerAngles;
                    Widget.transform.eulerAngles = new UnityEngine.Vector3(value , angle.y , angle.z);
                }
            }
        }

        /// <summary>
        /// Follows the same rect-versus-sizeDelta rule as Height, on the horizontal axis.
        /// </summary>
        public float Width
        {
            get
            {
                if (Widget)
                {
                    return Widget.rect.width;
                }
                return 0;
            }
            set
            {
                if (Widget)
                {
                    var val = Widget.sizeDelta;
                    Widget.sizeDelta = new UnityEngine.Vector2(value, val.y);
                }
            }
        }
        /// <summary>
        /// The getter reads only localScale.x, while the setter writes all three axes. Setting 2
        /// gives (2,2,2) and overwrites any earlier ScaleY. Returns 1 when there is no
        /// RectTransform.
        /// </summary>
        public float Scale
        {
            get
            {
                if (Widget)
                {
                    return Widget.transform.localScale.x;
                }
                return 1;
            }
            set
            {
                if (Widget)
                {
                    Widget.transform.localScale = value * UnityEngine.Vector3.one;
                }
            }
        }
        public float ScaleY
        {
            get
            {
                if (Widget)
                {
                    return Widget.transform.localScale.y;
                }
                return 1;
            }
            set
            {
                if (Widget)
                {
                    // Changes only y and keeps the current x and z.
                    Widget.transform.localScale = new UnityEngine.Vector3(Widget.transform.localScale.x, value, Widget.transform.localScale.z);
                }
            }
        }
        public bool FromPool { get; set; }
        /// <summary>
        /// Reports activeSelf, so an object hidden only through an inactive parent still counts as
        /// visible. The setter does nothing when no GameObject is bound. Otherwise it goes through
        /// the virtual SetVisible, so show and hide hooks run.
        /// </summary>
        public virtual bool Visible
        {
            get{
                if(gameObject&&gameObject.activeSelf)
                {
                    return true;
                }
                return false;
            }
            set{
                if(!gameObject)return;
                SetVisible(value);
            }
        }
        #endregion
        

        /// <summary>
        /// The wrapper is cached, so Lua receives the same instance on every call.
        /// </summary>
        private UIAniPlayerLuaWrapper mAniPlayer=null;
        public UIAniPlayerLuaWrapper CreateAniPlayer()
        {
            if(mAniPlayer!=null)
              return mAniPlayer;
            UIAniPlayer player=gameObject.GetComponent<UIAniPlayer>();
            // A missing UIAniPlayer is not cached. Each later call searches again and returns null
            // until the component exists.
            if(player == null)
            {
                return null;
            }
            mAniPlayer=new UIAniPlayerLuaWrapper(player);
            return mAniPlayer;
        }
        /// <summary>
        /// Finds the button by id under this object, registers it as a child, and makes its click
        /// hide this component through Visible, which also runs OnHide. When no such id exists,
        /// nothing is registered.
        /// </summary>
        protected virtual void SetCloseBtnID(string str)
        {
            GameButton closebtn=Make<GameButton>(str);
            if(closebtn!=null)
            {
                closebtn.AddClickCallBack((UnityEngine.GameObject go)=>{
                    Visible=false;
                });
            }
        }

        /// <summary>
        /// The base class does nothing. Subclasses override it to apply graying, for example with
        /// GrayMaterial.
        /// </summary>
        public virtual void SetGray(bool gray)
        {
            
        }

        /// <summary>
        /// The order matters. gameObject and mComponent must be set before OnInit, so overrides can
        /// use Make, GetComponent and the properties. mComponent is null when the object has no
        /// UIBehaviour.
        /// </summary>
        public void Init(UnityEngine.GameObject gObj)
        {
            
            gameObject=gObj;
            mComponent=gObj.GetComponent<UnityEngine.EventSystems.UIBehaviour>();
            GameObjectExtension.Bind(gObj,this);
            OnInit();
        }

        /// <summary>
        /// Holds the UIBehaviour that Init found. TextureFile uses it to decide whether it can load
        /// a texture.
        /// </summary>
        protected UnityEngine.Component mComponent;
        public UnityEngine.Component Component{get{return mComponent;}}
        protected string mTextureName;
        private string mTextureFile;
        /// <summary>
        /// The setter always stores the name, but it loads the texture only when the cached
        /// component is a UITexture. Otherwise the value is kept and nothing is loaded.
        /// </summary>
        public string TextureFile
        {
            get{return mTextureFile;}
            set
            {
                mTextureFile=value;
                if(mComponent is UITexture)
                    (mComponent as UITexture).LoadTexture(value);
            }
        }
        protected static void DestroyImmediate(UnityEngine.GameObject obj)
        {
            UnityEngine.Object.DestroyImmediate(obj);
        }
        protected virtual void OnInit()
        {

        }
        /// <summary>
        /// Clears Lua event handlers first, then disposes children depth first and empties the
        /// list. It does not destroy the GameObject or reset the properties; CleanProperties does
        /// the latter.
        /// </summary>
        public virtual void Dispose()
        {
            ClearEvents();

            if(mChildren!=null)
            {
                foreach(var child in mChildren)
                {
                    child.Dispose();
                }
                mChildren.Clear();
            }
         
            ObjectTranslator.Get(System.IntPtr.Zero).RemoveComponentObject(this);
        }
        public virtual void OnShow(object param)
        {
            
        }
        public virtual void OnHide()
        {
            
        }
        public virtual void OnUpdate()
        {
            
        }

        /// <summary>
        /// Compares against Visible (activeSelf), so a repeated call with the same value fires
        /// neither OnShow nor OnHide. Unlike the Visible setter, it needs a bound GameObject when
        /// the value changes.
        /// </summary>
        public virtual void SetVisible(bool value)
        {
            if(Visible!=value)
            {
                gameObject.SetActive(value);
                 
                if(value)
                    OnShow(Parameter);
                else
                    OnHide();
            }
        }


        /// <summary>
        /// Toggles activity without running OnShow or OnHide, unlike SetVisible.
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// Created on first use. CleanProperties empties it but keeps the instance.
        /// </summary>
        System.Collections.Generic.Dictionary<string,object>mCustomDict;
        public void SetCustomData(string key,object val)
        {
            var dict = GetCustomDict();
            dict[key] = val;
        }

        /// <summary>
        /// Returns null for a missing key, so a stored null and an absent key look the same to
        /// callers.
        /// </summary>
        public object GetCustomData(string key)
        {
            var dict = GetCustomDict();
            if(dict.ContainsKey(key))
                return dict[key];
            return null;
        }
        private System.Collections.Generic.Dictionary<string,object>GetCustomDict()
        {
            if(mCustomDict==null)
                mCustomDict = new System.Collections.Generic.Dictionary<string, object>();
            return mCustomDict;
        }
        /// <summary>
        /// The caller's int is cast to UIProperty without a range check. An undefined value falls
        /// through SetPropertyImpl, and the LuaException message then shows the bare number,
        /// because Enum.ToString prints undefined values numerically.
        /// </summary>
        public void SetProperty(int key, object val)
        {
            var ikey=(UIProperty)key;
            bool retVal = this.SetPropertyImpl(ikey, val);
            if (!retVal)
            {
                throw new LuaException("Property " + ikey.ToString() + " Not Exist!");
            }
        }
        /// <summary>
        /// Reports unknown or write-only keys the same way as SetProperty, by throwing LuaException
        /// instead of returning null.
        /// </summary>
        public object GetProperty(int key)
        {
            var ikey=(UIProperty)key;
            object retVal = null;
            bool gotVal = GetPropertyImpl(ikey, ref retVal);
            if (!gotVal)
            {
                throw new LuaException("Property " + ikey.ToString() + " Not Exist!");
            }
            return retVal;
        }

        /// <summary>
        /// In the base class GetPropertyByParamImpl always fails, so this throws for every key
        /// unless a subclass overrides it.
        /// </summary>
        public object GetPropertyByParam(int key, object param)
        {
            var ikey = (UIProperty)key;
            object retVal = null;
            bool gotVal = GetPropertyByParamImpl(ikey, param, ref retVal);
            if (!gotVal)
            {
                throw new LuaException("Property " + ikey.ToString() + " Not Exist!");
            }
            return retVal;
        }
        protected virtual bool GetPropertyByParamImpl(UIProperty key,object param, ref object ret)
        {
            ret = null;
            return false;
        }
        /// <summary>
        /// Numeric keys go through ToString and float.Parse, so boxed numbers and numeric strings
        /// are both accepted: a double 3.5 becomes "3.5" and then 3.5f. Visible needs a boxed bool
        /// and the position keys need a boxed Vector3, otherwise the cast throws. Name and
        /// Transform are read-only here and return false. Overrides can fall back to this method
        /// for the shared keys.
        /// </summary>
        protected virtual bool SetPropertyImpl(UIProperty key, object val)
        {
            bool ret = true;
            if(key == UIProperty.X)
                X = float.Parse(val.ToString());
            else if(key == UIProperty.Y)
                Y = float.Parse(val.ToString());
            else if(key == UIProperty.Visible)
                Visible = (bool)val;
            else if(key == UIProperty.Width)
                Width = float.Parse(val.ToString());
            else if(key == UIProperty.Height)
                Height = float.Parse(val.ToString());
            else if(key == UIProperty.Scale)
                Scale = float.Parse(val.ToString());
            else if(key == UIProperty.Position)
                gameObject.transform.position = (UnityEngine.Vector3)val;
            else if(key == UIProperty.LocalPosition)
                gameObject.transform.localPosition = (UnityEngine.Vector3)val;
            else if(key ==UIProperty.ScaleY)
                ScaleY = float.Parse(val.ToString());    
            else 
                ret = false;
            return ret;
        }

        /// <summary>
        /// Results are boxed into ret. It handles two keys beyond the setter, Name and Transform,
        /// and returns false for anything else so GetProperty can throw.
        /// </summary>
        protected virtual bool GetPropertyImpl(UIProperty key, ref object ret)
        {
            bool bRet = true;
            if(key == UIProperty.X)
                ret = X;
            else if(key == UIProperty.Y)
                ret = Y;
            else if(key == UIProperty.Visible)
                ret = Visible;
            else if(key == UIProperty.Name)
                ret = Name;
            else if(key == UIProperty.Width)
                ret = Width;
            else if(key == UIProperty.Height)
                ret = Height;
            else if(key == UIProperty.Scale)
                ret = Scale;
            else if(key == UIProperty.Position)
                ret = gameObject.transform.position;
            else if(key == UIProperty.LocalPosition)
                ret = gameObject.transform.localPosition;
            else if(key == UIProperty.Transform)
                ret = gameObject.transform;	
            else if(key ==UIProperty.ScaleY)
                ret = ScaleY;    
            else
                bRet = false;
            return bRet;
        }

        /// <summary>
        /// Created on the first SetEventListener call and reused afterwards. ClearEvents clears its
        /// Lua handlers but keeps the object.
        /// </summary>
        UILuaEventListener mLuaEventListener;
        public void SetEventListener(int event_id, LuaFunction func)
        {
            if(mLuaEventListener==null)
            {
                mLuaEventListener=new UILuaEventListener(this);
            }
            else if(mLuaEventListener.TargetUI==null)
            {
                mLuaEventListener.TargetUI=this;
            }
                
            mLuaEventListener.SetEventListener(event_id, func);
        }

        public void ForbidLongPressOnClick()
        {
            EventTriggerPressListener el=EventTriggerPressListener.Get(gameObject);
            el.ForbidOnClick();
        }

        /// <summary>
        /// Only clears handlers registered through SetEventListener. Delegates added with the
        /// Add*CallBack methods stay on their listener components.
        /// </summary>
        public void ClearEvents()
        {
            if(mLuaEventListener!=null)
                mLuaEventListener.ClearLuaEvents();
        }

        #region UIPool_UnCheck

        /// <summary>
        /// Resets per-object state so the instance can be bound again. Init must run before the
        /// widget properties are used, because gameObject becomes null; Name then returns empty and
        /// Visible false. Children, the Lua listener, mComponent, mTextureFile and the animation
        /// wrapper are not touched.
        /// </summary>
        public virtual void CleanProperties()
        {
            gameObject = null;
            mWidget = null;
            mPropertyInited = false;
            Parameter = null;
            savedTransform = null;
            if (mCustomDict != null)
                mCustomDict.Clear();
            mData = null;
            mLuaData = null;
        }

        /// <summary>
        /// Removing before adding keeps each delegate registered once, even after repeated calls,
        /// because removing an absent delegate is a no-op. The listener's parameter is also pointed
        /// at this component.
        /// </summary>
        public virtual void AddClickCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.parameter =  this;
            el.onClick -= func;
            el.onClick += func;
        }

        /// <summary>
        /// Returns early when no GameObject is bound, for example after CleanProperties. The other
        /// Remove methods have no such guard.
        /// </summary>
        public virtual void RemoveClickCallBack(EventTriggerListener.VoidDelegate func)
        {
            if (gameObject == null)
                return;

            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onClick -= func;
        }

        /// <summary>
        /// Sets onClick to null, which drops every click delegate on this object's listener, not
        /// only the ones this instance added.
        /// </summary>
        public virtual void ClearClickCallBack()
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onClick = null;
        }

        /// <summary>
        /// Uses the same remove-then-add pattern, so the delegate fires once per pressure event. It
        /// receives the GameObject, a float and a bool from the listener.
        /// </summary>
        public virtual void AddPressurePressCallBack(System.Action<UnityEngine.GameObject, float , bool> func)
        {
            var el = EventTriggerPressurePressListener.Get(gameObject);
            el.parameter = this;
            el.onPressurePress -= func;
            el.onPressurePress += func;
        }

        /// <summary>
        /// Long-press handlers live on the press listener, a separate component from the click
        /// listener. The remove-then-add pattern avoids duplicates.
        /// </summary>
        public virtual void AddLongPressCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerPressListener el = EventTriggerPressListener.Get(gameObject);
            el.parameter =  this;
            el.onLongPress -= func;
            el.onLongPress += func;
        }

        public virtual void RemoveLongPressCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerPressListener el = EventTriggerPressListener.Get(gameObject);
            el.onLongPress -= func;
        }
        
        /// <summary>
        /// Uses the drag-click listener type with the same parameter assignment and duplicate-free
        /// registration.
        /// </summary>
        public virtual void AddDragClickCallBack(EventTriggerDargClickListener.VoidDelegate func)
        {
            EventTriggerDargClickListener el = EventTriggerDargClickListener.Get(gameObject)
            
            ;

            el.parameter = this;
            el.onClick -= func;
            el.onClick += func;
        }
        /// <summary>
        /// Position-aware click delegates use a separate onClickPosition list on the same listener
        /// as plain clicks.
        /// </summary>
        public virtual void AddClickCallBackPosition(EventTriggerListener.VectorDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.parameter = this;
            el.onClickPosition -= func;
            el.onClickPosition += func;
        }

        /// <summary>
        /// Registers on onClick, the same list AddClickCallBack uses. A value-changed handler
        /// therefore fires on click, and either Remove method takes it off.
        /// </summary>
        public virtual void AddValueChangedCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.parameter =  this;
            el.onClick -= func;
            el.onClick += func;
        }

        public virtual void RemoveValueChangedCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onClick -= func;
        }

        /// <summary>
        /// Select and deselect registration avoids duplicates but does not set the listener's
        /// parameter.
        /// </summary>
        public void AddSelectCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onSelect -= func;
            el.onSelect += func;
        }
        
        public void RemoveSelectCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onSelect -= func; 
        }

        public void AddDeselectCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onDeselect -= func;
            el.onDeselect += func;
        }
        
        public void RemoveDeselectCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onDeselect -= func;
        }

        /// <summary>
        /// Returns -1 in the base class. Subclasses with a selection override it.
        /// </summary>
        public virtual int GetSelectedValue()
        {
            return -1;
        }

        /// <summary>
        /// Adds to onEnter without removing first, as AddEnterCallBack does. Adding the same
        /// delegate twice makes it fire twice and need two removals.
        /// </summary>
        public virtual void AddOverCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onEnter += func;
        }
        
        public void RemoveOverCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onEnter -= func;
        }

        /// <summary>
        /// Up, down, exit and drag registration also append without removing first, so each call
        /// adds one more invocation.
        /// </summary>
        public void AddPressUpCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onUp += func;
        }
        
        public void RemovePressUpCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onUp -= func;
        }

        public void AddPressDownCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onDown += func;
        }
        
        public void RemovePressDownCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onDown -= func;
        }

        public void AddEnterCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onEnter += func;			
        }
        
        public void RemoveEnterCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onEnter -= func;
        }
        
        public void AddExitCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onExit += func;
        }
        
        public void RemoveExitCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.onExit -= func;
        }
        
        /// <summary>
        /// The three drag listener types (plain, 2 and 3) are separate components, each with its
        /// own delegate lists. Removing from one leaves the others untouched.
        /// </summary>
        public void AddDragCallBack(EventTriggerListener.Vector2Delegate func)
        {
            DragEventTriggerListener el = DragEventTriggerListener.Get(gameObject);
            el.onDrag += func;
        }
        
        public void RemoveDragCallBack(EventTriggerListener.Vector2Delegate func)
        {
            DragEventTriggerListener el = DragEventTriggerListener.Get(gameObject);
            el.onDrag -= func;
        }


        public void AddDragStartCallBack(EventTriggerListener.VectorDelegate func)
        {
            DragEventTriggerListener el = DragEventTriggerListener.Get(gameObject);
            el.onDragStart += func;
        }

        public void RemoveDragStartCallBack(EventTriggerListener.VectorDelegate func)
        {
            DragEventTriggerListener el = DragEventTriggerListener.Get(gameObject);
            el.onDragStart -= func;
        }

        
        public void AddDragEndCallBack(EventTriggerListener.VectorDelegate func)
        {
            DragEventTriggerListener el = DragEventTriggerListener.Get(gameObject);
            el.onDragEnd += func;
        }

        public void RemoveDragEndCallBack(EventTriggerListener.VectorDelegate func)
        {
            DragEventTriggerListener el = DragEventTriggerListener.Get(gameObject);
            el.onDragEnd -= func;
        }

        /// <summary>
        /// Only add methods exist for the variant-3 listener here.
        /// </summary>
        public void AddDragStartCallBack3(EventTriggerListener.VectorDelegate func)
        {
            DragEventTriggerListener3 el = DragEventTriggerListener3.Get(gameObject);
            el.onDragStart += func;
        }

        public void AddDragEndCallBack3(EventTriggerListener.VectorDelegate func)
        {
            DragEventTriggerListener3 el = DragEventTriggerListener3.Get(gameObject);
            el.onDragEnd += func;
        }

        public void AddDragCallBack2(EventTriggerListener.Vector2Delegate func)
        {
            DragEventTriggerListener2 el = DragEventTriggerListener2.Get(gameObject);
            el.onDrag += func;
        }
        
        public void RemoveDragCallBack2(EventTriggerListener.Vector2Delegate func)
        {
            DragEventTriggerListener2 el = DragEventTriggerListener2.Get(gameObject);
            el.onDrag -= func;
        }


        public void AddDragStartCallBack2(EventTriggerListener.VectorDelegate func)
        {
            DragEventTriggerListener2 el = DragEventTriggerListener2.Get(gameObject);
            el.onDragStart += func;
        }

        public void RemoveDragStartCallBack2(EventTriggerListener.VectorDelegate func)
        {
            DragEventTriggerListener2 el = DragEventTriggerListener2.Get(gameObject);
            el.onDragStart -= func;
        }

        
        public void AddDragEndCallBack2(EventTriggerListener.VectorDelegate func)
        {
            DragEventTriggerListener2 el = DragEventTriggerListener2.Get(gameObject);
            el.onDragEnd += func;
        }

        public void RemoveDragEndCallBack2(EventTriggerListener.VectorDelegate func)
        {
            DragEventTriggerListener2 el = DragEventTriggerListener2.Get(gameObject);
            el.onDragEnd -= func;
        }



        /// <summary>
        /// Double-click handlers use the same remove-then-add pattern and parameter assignment as
        /// single clicks.
        /// </summary>
        public virtual void AddDoubleClickCallBack(EventTriggerListener.VoidDelegate func)
        {
            EventTriggerListener el = EventTriggerListener.Get(gameObject);
            el.parameter =  this;
            el.onDoubleClick -= func;
            el.onDoubleClick += func;
        }
        public virtual void RemoveDoubleClickCallBack(EventTriggerListener.VoidDelegate func)
        {
			EventTriggerListener el = EventTriggerListener.Get(gameObject);
			el.onDoubleClick -= func;
        }


 


        /// <summary>
        /// Copies this component's GameObject under the parent, renames it and wraps it in a plain
        /// GameUIComponent. Subclass behavior is therefore not carried over to the clone.
        /// </summary>
        public GameUIComponent CloneUI(GameUIComponent parent, string name)
        {			
            GameUIComponent root = new GameUIComponent ();
            var obj=GOGUITools.AddChild(parent.gameObject,gameObject);
            obj.name=name;
            root.Init (obj);

            if (parent != null)
            {
                parent.AddChildComponent(root);
            }
            return root;
        }
        
        /// <summary>
        /// A null root returns null before any instance is created. The parent registration happens
        /// before Init, so the child is already listed when OnInit runs.
        /// </summary>
        public static T Make<T>(UnityEngine.GameObject root, GameUIComponent parent=null) where T :GameUIComponent, new()
        {
            if(root==null)
                return null;
            T ui = new T();
            if(parent!=null)
            {
                parent.AddChildComponent(ui);
            }
            ui.Init(root);
            return ui;
        }

        /// <summary>
        /// Looks up the descendant by id with GetNGUIComponentByID. It returns null with no
        /// instance created and nothing registered when the id is not found.
        /// </summary>
        public static T Make<T>(string id,UnityEngine.GameObject root, GameUIComponent parent=null) where  T :GameUIComponent, new()
        {
            UnityEngine.GameObject obj =root.GetNGUIComponentByID(id);
            if(obj==null)
            {
                return null;
            }
            T ui = new T();
            if(parent!=null)
            {
                parent.AddChildComponent(ui);
            }
            ui.Init(obj);
            return ui;
        }
        
        /// <summary>
        /// Same as the static overload, but this component becomes the parent.
        /// </summary>
        public T Make<T>(string id,UnityEngine.GameObject root) where  T :GameUIComponent, new()
        {
            return Make<T>(id, root, this);
        }
        
        /// <summary>
        /// Resolves to the two-argument instance overload above, because it needs no default
        /// arguments. The new component is therefore registered as this one's child.
        /// </summary>
        public T Make<T>(string id) where  T :GameUIComponent, new()
        {
            return Make<T>(id, gameObject);
        }
        
        /// <summary>
        /// Registers the child before Init, as the static Make does.
        /// </summary>
        public T Make<T>(UnityEngine.GameObject root) where T : GameUIComponent, new()
        {
            if (root==null)
                return null;
            var ret = new T();
            AddChildComponent(ret);
            ret.Init(root);
            return ret;
        }

        /// <summary>
        /// Checks the object itself first, then searches descendants with inactive ones included,
        /// and takes the first match in hierarchy order. Returns null when nothing matches.
        /// </summary>
        public T GetComponent<T>() where T :UnityEngine.Component
        {
            var c= gameObject.GetComponent<T>();
            if(c==null)
            {
                var arr = gameObject.GetComponentsInChildren<T>(true);
                if(arr.Length>0)
                {
                    c=arr[0];
                }
            }
            return c;
        }
        /// <summary>
        /// Includes components on this object itself and on inactive descendants.
        /// </summary>
        public T[] GetComponents<T>() where T :UnityEngine.Component
        {
           
            var arr = gameObject.GetComponentsInChildren<T>(true);
            return arr;
        }
        /// <summary>
        /// Instantiates a Resources prefab but does not call Init. The instance has gameObject set
        /// but no cached component, no binding and no OnInit. If the resource does not exist,
        /// Instantiate receives null and throws.
        /// </summary>
        public static T CreateInstance<T>(string id) where T : GameUIComponent, new()
        {
            T instance = new T();
            instance.gameObject=UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(id)) as UnityEngine.GameObject;
            return instance;
        }

        /// <summary>
        /// Shared across all instances. It is keyed by the hash code of the type name passed to
        /// LMake.
        /// </summary>
        static System.Collections.Generic.Dictionary<int, System.Type> typeCache = new System.Collections.Generic.Dictionary<int, System.Type>();

        /// <summary>
        /// Resolves the name inside the MUGame namespace, so "GameButton" becomes
        /// "MUGame.GameButton". Type.GetType searches the calling assembly and mscorlib. A name
        /// that does not resolve caches null, so later calls return null without another lookup.
        /// </summary>
        public GameUIComponent LMake(string type, string path)
        {
            System.Type ltype;
            if (!typeCache.TryGetValue(type.GetHashCode(), out ltype))
            {
                ltype = System.Type.GetType(string.Format("MUGame.{0}", type));
                typeCache.Add(type.GetHashCode(), ltype);
            }

            return makeUsingType(ltype, path);
        }

        /// <summary>
        /// When the created object is not a T, the as cast yields null.
        /// </summary>
        public T LMake<T>(string path) where T : GameUIComponent
        {
            return makeUsingType(typeof(T), path) as T;
        }

        /// <summary>
        /// Needs a public parameterless constructor. A type not derived from GameUIComponent throws
        /// on the cast. Init runs before the child is registered, the reverse of the Make
        /// overloads.
        /// </summary>
        private GameUIComponent makeUsingType(System.Type type, string path)
        {
            if (type == null)
                return null;
            UnityEngine.GameObject go = gameObject.GetNGUIComponentByID(path);
            if (go == null)
            {
                return null;
            }
            GameUIComponent ret = (GameUIComponent)System.Activator.CreateInstance(type);
            ret.Init(go);
            AddChildComponent(ret);
            return ret;
        }
        
        /// <summary>
        /// Always creates the base GameUIComponent, unlike LMake. It returns null and registers
        /// nothing when the path is not found.
        /// </summary>
        public GameUIComponent LMakeLuaComponent(string path)
        {
            UnityEngine.GameObject go = gameObject.GetNGUIComponentByID(path);
            if(go==null)
            {
                return null;
            }
            GameUIComponent ret=new GameUIComponent();
            ret.Init(go);
            AddChildComponent(ret);
            return  ret;
        }

        #endregion

    }
}
