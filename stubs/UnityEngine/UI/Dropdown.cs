// Stand-in for Unity's UnityEngine.UI.Dropdown and InputField (host engine API): plain state, events fire, nothing is drawn. Own code.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A list of options with a chosen value shown in the caption. Show() clones the template as
    /// the child "Dropdown List" with one item per option (the template's own item stays there,
    /// inactive); clicking an item chooses it and hides the list.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string m_Text;
            [SerializeField] private Sprite m_Image;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }

            public OptionData(Sprite image)
            {
                m_Image = image;
            }

            public OptionData(string text, Sprite image)
            {
                m_Text = text;
                m_Image = image;
            }

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }

            public Sprite image
            {
                get { return m_Image; }
                set { m_Image = value; }
            }
        }

        [Serializable]
        public class OptionDataList
        {
            [SerializeField] private List<OptionData> m_Options;

            public OptionDataList()
            {
                m_Options = new List<OptionData>();
            }

            public List<OptionData> options
            {
                get { return m_Options; }
                set { m_Options = value; }
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        private const string ListName = "Dropdown List";

        [SerializeField] private RectTransform m_Template;
        [SerializeField] private Text m_CaptionText;
        [SerializeField] private Image m_CaptionImage;
        [SerializeField] private Text m_ItemText;
        [SerializeField] private Image m_ItemImage;
        [SerializeField] private int m_Value;
        [SerializeField] private OptionDataList m_Options = new OptionDataList();
        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();

        private GameObject m_Dropdown;

        public Text captionText
        {
            get { return m_CaptionText; }
            set
            {
                m_CaptionText = value;
                RefreshShownValue();
            }
        }

        public Image captionImage
        {
            get { return m_CaptionImage; }
            set
            {
                m_CaptionImage = value;
                RefreshShownValue();
            }
        }

        public List<OptionData> options
        {
            get { return m_Options.options; }
            set
            {
                m_Options.options = value;
                RefreshShownValue();
            }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        private void Set(int input, bool sendCallback)
        {
            if (input == m_Value || options.Count == 0)
            {
                return;
            }
            m_Value = Mathf.Clamp(input, 0, Mathf.Max(0, options.Count - 1));
            RefreshShownValue();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            if (m_CaptionImage != null)
            {
                m_CaptionImage.enabled = m_CaptionImage.sprite != null;
            }
            if (m_Template != null)
            {
                m_Template.gameObject.SetActive(false);
            }
        }

        protected override void Start()
        {
            base.Start();
            RefreshShownValue();
        }

        protected override void OnDisable()
        {
            ImmediateDestroyDropdownList();
            base.OnDisable();
        }

        /// <summary>Shows the chosen option's text and image in the caption.</summary>
        public void RefreshShownValue()
        {
            OptionData data = new OptionData();
            if (options.Count > 0)
            {
                data = options[Mathf.Clamp(m_Value, 0, options.Count - 1)];
            }
            if (m_CaptionText != null)
            {
                m_CaptionText.text = data != null && data.text != null ? data.text : string.Empty;
            }
            if (m_CaptionImage != null)
            {
                m_CaptionImage.sprite = data != null ? data.image : null;
                m_CaptionImage.enabled = m_CaptionImage.sprite != null;
            }
        }

        public void AddOptions(List<string> options)
        {
            foreach (string s in options)
            {
                this.options.Add(new OptionData(s));
            }
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Show();
        }

        /// <summary>Builds the open list under this object from the template (see the class comment).</summary>
        internal void Show()
        {
            // Unity's Show and Hide are public, and its Show also puts a full-screen blocker
            // behind the list, gives the list its own sorting canvas, positions it and fades it
            // in. This stub only clones the template and fills in the items, and its Show and Hide
            // are internal.
            if (!IsActive() || !IsInteractable() || m_Dropdown != null || m_Template == null)
            {
                return;
            }
            GameObject list = Instantiate(m_Template.gameObject, transform, false);
            list.name = ListName;
            list.SetActive(true);
            m_Dropdown = list;

            Toggle itemToggle = Counterpart<Toggle>(m_Template.GetComponentInChildren<Toggle>(true), m_Template, list.transform);
            // When the template has no Toggle, Unity logs an error and creates no list. In this
            // stub the cloned list has already been made, so it stays open with no items.
            if (itemToggle == null)
            {
                return;
            }
            Text itemTextClone = Counterpart(m_ItemText, m_Template, list.transform);
            Image itemImageClone = Counterpart(m_ItemImage, m_Template, list.transform);
            GameObject itemTemplate = itemToggle.gameObject;
            Transform itemParent = itemTemplate.transform.parent;
            for (int i = 0; i < options.Count; i++)
            {
                OptionData data = options[i];
                GameObject item = Instantiate(itemTemplate, itemParent, false);
                item.SetActive(true);
                item.name = "Item " + i + (data.text != null ? ": " + data.text : string.Empty);
                Text t = Counterpart(itemTextClone, itemTemplate.transform, item.transform);
                if (t != null)
                {
                    t.text = data.text;
                }
                Image img = Counterpart(itemImageClone, itemTemplate.transform, item.transform);
                if (img != null)
                {
                    img.sprite = data.image;
                    img.enabled = data.image != null;
                }
                Toggle toggle = item.GetComponent<Toggle>();
                toggle.isOn = i == m_Value;
                int index = i;
                toggle.onValueChanged.AddListener(on => OnSelectItem(index));
            }
            itemTemplate.SetActive(false);
        }

        internal void Hide()
        {
            // Unity's Hide fades the list out, destroys it after a short delay, removes the
            // blocker and selects the dropdown. This stub destroys the list at once and selects
            // nothing.
            ImmediateDestroyDropdownList();
        }

        private void OnSelectItem(int index)
        {
            if (m_Dropdown == null)
            {
                return;
            }
            value = index;
            Hide();
        }

        private void ImmediateDestroyDropdownList()
        {
            if (m_Dropdown != null)
            {
                GameObject list = m_Dropdown;
                m_Dropdown = null;
                DestroyImmediate(list);
            }
        }

        /// <summary>The component in a cloned hierarchy that sits where original sits in the source hierarchy.</summary>
        private static T Counterpart<T>(T original, Transform sourceRoot, Transform cloneRoot) where T : Component
        {
            if (original == null || sourceRoot == null || cloneRoot == null)
            {
                return null;
            }
            List<int> path = new List<int>();
            Transform t = original.transform;
            while (t != null && t != sourceRoot)
            {
                path.Insert(0, t.GetSiblingIndex());
                t = t.parent;
            }
            if (t == null)
            {
                return null;
            }
            Transform c = cloneRoot;
            foreach (int i in path)
            {
                if (i >= c.childCount)
                {
                    return null;
                }
                c = c.GetChild(i);
            }
            return c.GetComponent<T>();
        }
    }

    /// <summary>An editable text: the text set is shown in textComponent.</summary>
    public class InputField : Selectable
    {
        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set
            {
                // Setting text on Unity's InputField also applies the character limit and content
                // type and raises onValueChanged. In this stub the string, with null turned into
                // empty, only goes to the label.
                m_Text = value ?? string.Empty;
                UpdateLabel();
            }
        }

        public Text textComponent
        {
            get { return m_TextComponent; }
            set
            {
                m_TextComponent = value;
                UpdateLabel();
            }
        }

        private void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_Text;
            }
        }
    }
}
