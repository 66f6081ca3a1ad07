// Stand-in for Unity's UnityEngine.UI.Dropdown and InputField (host engine API): plain state, events fire, nothing is drawn. Own code.
using System;
using System.Collections.Generic;
using System.Text;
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
    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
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

        public Dropdown()
        {
        }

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

        public virtual void OnSubmit(BaseEventData eventData)
        {
            Show();
        }

        public virtual void OnCancel(BaseEventData eventData)
        {
            Hide();
        }

        /// <summary>Builds the open list under this object from the template (see the class comment).</summary>
        public void Show()
        {
            if (!IsActive() || !IsInteractable() || m_Dropdown != null || m_Template == null)
            {
                return;
            }
            GameObject list = Instantiate(m_Template.gameObject, transform, false);
            list.name = ListName;
            list.SetActive(true);
            m_Dropdown = list;

            Toggle itemToggle = Counterpart<Toggle>(m_Template.GetComponentInChildren<Toggle>(true), m_Template, list.transform);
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

        public void Hide()
        {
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

    /// <summary>
    /// An editable text. Setting text applies characterLimit and the content type's character
    /// rule, shows the text in textComponent (masked for passwords) and fires onValueChanged;
    /// focus comes from ActivateInputField or a click, and losing it fires onEndEdit.
    /// </summary>
    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler, IUpdateSelectedHandler
    {
        public enum ContentType
        {
            Standard = 0,
            Autocorrected = 1,
            IntegerNumber = 2,
            DecimalNumber = 3,
            Alphanumeric = 4,
            Name = 5,
            EmailAddress = 6,
            Password = 7,
            Pin = 8,
            Custom = 9
        }

        public enum InputType
        {
            Standard = 0,
            AutoCorrect = 1,
            Password = 2
        }

        public enum CharacterValidation
        {
            None = 0,
            Integer = 1,
            Decimal = 2,
            Alphanumeric = 3,
            Name = 4,
            EmailAddress = 5
        }

        public enum LineType
        {
            SingleLine = 0
        }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] private ContentType m_ContentType = ContentType.Standard;
        [SerializeField] private InputType m_InputType = InputType.Standard;
        [SerializeField] private char m_AsteriskChar = '*';
        [SerializeField] private LineType m_LineType = LineType.SingleLine;
        [SerializeField] private CharacterValidation m_CharacterValidation = CharacterValidation.None;
        [SerializeField] private int m_CharacterLimit;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private OnValidateInput m_OnValidateInput;
        [SerializeField] protected string m_Text = string.Empty;

        private bool m_HasFocus;
        private int m_CaretPosition;
        private int m_SelectAnchor;

        public InputField()
        {
        }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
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

        public bool wasCanceled { get; private set; }

        private bool IsPasswordField
        {
            get { return m_InputType == InputType.Password || m_ContentType == ContentType.Password || m_ContentType == ContentType.Pin; }
        }

        private CharacterValidation EffectiveValidation
        {
            get
            {
                switch (m_ContentType)
                {
                    case ContentType.IntegerNumber:
                    case ContentType.Pin:
                        return CharacterValidation.Integer;
                    case ContentType.DecimalNumber:
                        return CharacterValidation.Decimal;
                    case ContentType.Alphanumeric:
                        return CharacterValidation.Alphanumeric;
                    case ContentType.Name:
                        return CharacterValidation.Name;
                    case ContentType.EmailAddress:
                        return CharacterValidation.EmailAddress;
                    case ContentType.Custom:
                        return m_CharacterValidation;
                    default:
                        return CharacterValidation.None;
                }
            }
        }

        private void EnforceContentType()
        {
            switch (m_ContentType)
            {
                case ContentType.Password:
                case ContentType.Pin:
                    m_InputType = InputType.Password;
                    break;
                case ContentType.Autocorrected:
                    m_InputType = InputType.AutoCorrect;
                    break;
                case ContentType.Custom:
                    break;
                default:
                    m_InputType = InputType.Standard;
                    break;
            }
            if (m_ContentType != ContentType.Custom)
            {
                m_CharacterValidation = EffectiveValidation;
            }
            UpdateLabel();
        }

        private void SetText(string value, bool sendCallback)
        {
            string input = value ?? string.Empty;
            if (m_LineType == LineType.SingleLine)
            {
                input = input.Replace("\n", string.Empty).Replace("\r", string.Empty).Replace("\0", string.Empty);
            }
            CharacterValidation validation = EffectiveValidation;
            if (validation != CharacterValidation.None || m_OnValidateInput != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (char ch in input)
                {
                    char c = m_OnValidateInput != null ? m_OnValidateInput(sb.ToString(), sb.Length, ch) : Validate(validation, sb.ToString(), ch);
                    if (c != '\0')
                    {
                        sb.Append(c);
                    }
                }
                input = sb.ToString();
            }
            if (m_CharacterLimit > 0 && input.Length > m_CharacterLimit)
            {
                input = input.Substring(0, m_CharacterLimit);
            }
            if (m_Text == input)
            {
                return;
            }
            m_Text = input;
            m_CaretPosition = Mathf.Clamp(m_CaretPosition, 0, m_Text.Length);
            m_SelectAnchor = Mathf.Clamp(m_SelectAnchor, 0, m_Text.Length);
            UpdateLabel();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>The character accepted for a validation rule, or '\0' to drop it.</summary>
        private static char Validate(CharacterValidation validation, string text, char ch)
        {
            switch (validation)
            {
                case CharacterValidation.Integer:
                    if (char.IsDigit(ch) || (ch == '-' && text.Length == 0))
                    {
                        return ch;
                    }
                    return '\0';
                case CharacterValidation.Decimal:
                    if (char.IsDigit(ch) || (ch == '-' && text.Length == 0) || ((ch == '.' || ch == ',') && text.IndexOf('.') < 0 && text.IndexOf(',') < 0))
                    {
                        return ch;
                    }
                    return '\0';
                case CharacterValidation.Alphanumeric:
                    return char.IsLetterOrDigit(ch) ? ch : '\0';
                case CharacterValidation.Name:
                    if (char.IsLetter(ch))
                    {
                        return text.Length == 0 || text[text.Length - 1] == ' ' ? char.ToUpperInvariant(ch) : char.ToLowerInvariant(ch);
                    }
                    if (ch == ' ' || ch == '\'')
                    {
                        return text.Length > 0 && text[text.Length - 1] != ' ' && text[text.Length - 1] != '\'' ? ch : '\0';
                    }
                    return '\0';
                case CharacterValidation.EmailAddress:
                    if (char.IsLetterOrDigit(ch) || "!#$%&'*+-/=?^_`{|}~.".IndexOf(ch) >= 0)
                    {
                        return ch;
                    }
                    return ch == '@' && text.IndexOf('@') < 0 ? ch : '\0';
                default:
                    return ch;
            }
        }

        protected void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.text = IsPasswordField ? new string(m_AsteriskChar, m_Text.Length) : m_Text;
            }
            if (m_Placeholder != null)
            {
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            EnforceContentType();
        }

        protected override void OnDisable()
        {
            m_HasFocus = false;
            base.OnDisable();
        }

        public void ActivateInputField()
        {
            if (m_TextComponent == null || !IsActive() || !IsInteractable())
            {
                return;
            }
            if (!m_HasFocus)
            {
                m_HasFocus = true;
                wasCanceled = false;
                m_CaretPosition = m_Text.Length;
                m_SelectAnchor = 0;
            }
        }

        public void DeactivateInputField()
        {
            if (!m_HasFocus)
            {
                return;
            }
            m_HasFocus = false;
            m_SelectAnchor = m_CaretPosition;
            m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            ActivateInputField();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            if (!m_HasFocus)
            {
                ActivateInputField();
            }
            else
            {
                DeactivateInputField();
            }
        }

        public virtual void OnUpdateSelected(BaseEventData eventData)
        {
        }
    }
}
