using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// Keeps one widget of each type under a root object that lives across scenes.
    /// </summary>
    public class StoryUIManager
    {
        private const string UI_ROOT_NAME = "StoryUIRoot";

        private static StoryUIManager _instance;
        public static StoryUIManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new StoryUIManager();
                }
                return _instance;
            }
        }

        private static GameObject _uiRoot;
        public static GameObject UIRoot
        {
            get
            {
                if (_uiRoot == null)
                {
                    _uiRoot = new GameObject(UI_ROOT_NAME);
                    UnityEngine.Object.DontDestroyOnLoad(_uiRoot);
                }
                return _uiRoot;
            }
        }

        private Dictionary<Type, IStoryUIWidget> _widgets = new Dictionary<Type, IStoryUIWidget>();

        /// <summary>
        /// The widget of type T; with createIfMissing it is made (again, if its objects are
        /// gone) and initialized, otherwise null when there is none.
        /// </summary>
        public T GetSingleton<T>(bool createIfMissing) where T : class, IStoryUIWidget, new()
        {
            IStoryUIWidget widget;
            if (_widgets.TryGetValue(typeof(T), out widget) && widget.IsValid)
            {
                return (T)widget;
            }
            if (!createIfMissing)
            {
                return null;
            }
            T newWidget = new T();
            _widgets[typeof(T)] = newWidget;
            newWidget.Initialize();
            return newWidget;
        }
    }
}
