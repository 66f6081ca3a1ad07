/*
 * Wraps a Unity Dropdown so game code can fill it with text or sprite options, read and set the
 * selection, rewrite the caption, and get one callback when the value changes. OnInit must run
 * first: it caches the Dropdown and routes its onValueChanged to the registered callback. Sprite
 * options work as a batch. AddSpriteOption records asset names, then LoadSpriteOptions requests
 * each asset and keeps the control locked until every load callback has arrived. It then appends
 * the image options in the order they were added and raises onSpriteOptionsLoadDone.
 */
using GOGUI;
using System;
using System.Collections.Generic;
using MUEngine;
using UnityEngine;
using UnityEngine.UI;

namespace MUGame {
    public class GameDropDown : GameTextComponent {
        private class SpriteOption {
            public SpriteOption(string name_, Sprite sprite_) {
                name = name_;
                sprite = sprite_;
            }
            public SpriteOption(string name_) {
                name = name_;
                sprite = null;
            }
            public string name { get; set; }
            public Sprite sprite { get; set; }
        }

        /// <summary>
        /// Raised when a sprite batch finishes: at once if no sprite options were queued, otherwise
        /// after the last asset callback.
        /// </summary>
        public Action onSpriteOptionsLoadDone;

        private Dropdown dropdown;
        private EventTriggerListener.VoidDelegate clickAction;
        /// <summary>
        /// Pending sprite batch in the order AddSpriteOption received the names; it is null when no
        /// batch is pending and is reset to null when a batch completes.
        /// </summary>
        private List<SpriteOption> mSpriteOptions;
        int mLoadSpriteCount; 

        protected override void OnInit() {
            base.OnInit();

            // Most members below use dropdown without a null check, so this object needs a
            // Dropdown component.
            dropdown = GetComponent<Dropdown>();
            if (null != dropdown) {
                dropdown.onValueChanged.AddListener(onValueChanged);
            }

        }

        public bool Enable {
            get {
                return dropdown.interactable;
            }
            set {
                if (dropdown.interactable != value) {
                    dropdown.interactable = value;
                }
            }
        }

        /// <summary>
        /// Subtracting before adding keeps a delegate registered only once when this is called
        /// repeatedly with it. onValueChanged invokes the callback; the listener only gets this
        /// component as its parameter.
        /// </summary>
        public override void AddValueChangedCallBack(EventTriggerListener.VoidDelegate func) {
            EventTriggerListener lsn = EventTriggerListener.Get(gameObject);
            lsn.parameter = this;
            clickAction -= func;
            clickAction += func;
        }

        public override int GetSelectedValue() {
            return dropdown.value;
        }

        protected override bool SetPropertyImpl(UIProperty key, object val) {
            bool have = true;
            // A non-null val sets the caption to its ToString. A null val shows the selected
            // option's text, or an empty caption when value is outside the options list. The
            // caption image is hidden in both cases.
            if (key == UIProperty.UpdateCaptionText) {
                string txt = string.Empty;
                if (null != val) {
                    txt = val.ToString();
                }
                else {
                    if (dropdown.value >= 0 && dropdown.value < dropdown.options.Count) {
                        txt = dropdown.options[dropdown.value].text;
                    }
                }

                dropdown.captionText.text = txt;
                if (dropdown.captionImage != null) {
                    dropdown.captionImage.enabled = false;
                }
            }
            else {
                have = base.SetPropertyImpl(key, val);
            }
            return have;
        }

        public void SetSelectedValue(int value) {
            dropdown.value = value;
        }

        public void AddOptions(List<string> options) {
            dropdown.AddOptions(options);
        }

        public void RefreshShownValue() {
            this.dropdown.RefreshShownValue();
        }

        /// <summary>
        /// Null and empty text is ignored; the option goes straight into the options list without
        /// refreshing the caption.
        /// </summary>
        public void AddOption(string txt) {
            if (null != txt && txt != string.Empty) {
                dropdown.options.Add(new Dropdown.OptionData(txt));
            }
        }

        public void SetTextOption(string txt, int index) {
            dropdown.options[index].text = txt;
        }

        public void AddSpriteOption(string sprite) {
            if (null == mSpriteOptions) {
                mSpriteOptions = new List<SpriteOption>();
            }
            mSpriteOptions.Add(new SpriteOption(sprite));
        }
        
        public void LoadSpriteOptions() {
            // Locked while assets load so no choice is made from a partly filled list; the control
            // is unlocked when the batch completes.
            dropdown.interactable = false;
            mLoadSpriteCount = 0;
            int cn = this.SpriteOptionsCount;
            if (cn == 0) {
                dropdown.interactable = true;
                if (null != onSpriteOptionsLoadDone) {
                    onSpriteOptionsLoadDone();
                }
                return;
            }
            for (int i = 0; i < cn; i++) {
                MURoot.ResMgr.GetAsset(mSpriteOptions[i].name, OnLoadSpriteOptionDone);
            }
        }

        int SpriteOptionsCount {
            get
            {
                return (null != mSpriteOptions) ? mSpriteOptions.Count : 0;
            }
        }
        
        void OnLoadSpriteOptionDone(string name, UnityEngine.Object obj) {
            Sprite spt = null;
            // A texture becomes a sprite covering its full size with a centred pivot; anything
            // else is cast to Sprite, giving null if it is not one.
            if (obj is Texture2D) {
                Texture2D texture = obj as Texture2D;
                spt = Sprite.Create(obj as Texture2D, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            else {
                spt = obj as Sprite;
            }
            // Every entry with this name gets the sprite, so duplicate names share it.
            for (int i = 0; i < mSpriteOptions.Count; i++) {
                if (mSpriteOptions[i].name == name) {
                    mSpriteOptions[i].sprite = spt;
                }
            }
            mLoadSpriteCount++;
            // Done when the callback count reaches the batch size; for example, three names need
            // three callbacks. Options are appended in AddSpriteOption order whatever order the
            // loads finished in, and the list is dropped so the next AddSpriteOption starts a new
            // batch.
            if (mLoadSpriteCount >= SpriteOptionsCount) {
                //load done
                dropdown.interactable = true;
                for (int i = 0; i < mSpriteOptions.Count; i++) {
                    dropdown.options.Add(new Dropdown.OptionData(mSpriteOptions[i].sprite));
                }
                if (null != onSpriteOptionsLoadDone) {
                    onSpriteOptionsLoadDone();
                }
                mSpriteOptions = null;
            }
        }

        public void ClearOptions() {
            this.dropdown.ClearOptions();
        }

        /// <summary>
        /// The index is ignored; the callback gets the game object and reads the selection through
        /// GetSelectedValue. Changes while not interactable, such as during a sprite load, are not
        /// forwarded.
        /// </summary>
        public void onValueChanged(int index) {
            if (Enable && null != clickAction) {
                clickAction(gameObject);
            }
        }

        public override void Dispose() {
            base.Dispose();
            clickAction = null;
        }

        public void SetDropVerticalValue(int idx) {
            if (dropdown == null) {
                return;
            }
            RectTransform drapDownList = dropdown.transform.Find("Dropdown List") as RectTransform;
            if (null != drapDownList) {
                RectTransform item = dropdown.transform.Find("Dropdown List/Viewport/Content/Item") as RectTransform;
                if (null != item) {
                    // Items one page of the list shows; for example, a 300-high list with 60-high
                    // items gives 5.
                    int moveFirstPageCount = Mathf.FloorToInt(drapDownList.rect.height * 1f / item.rect.height);

                    idx += 1; // below current item

                    // The selection is already visible inside the first page; for example, index 3
                    // becomes 4, which is not above 5, so nothing scrolls.
                    if (idx <= moveFirstPageCount) {
                        return;
                    }

                    ScrollRect rScrollRect = drapDownList.GetComponent<ScrollRect>();
                    if (null == rScrollRect) {
                        return;
                    }

                    // Example: index 7 becomes 8, and with 20 options the position is 1 - 8/20 =
                    // 0.6, where 1 is the top.
                    rScrollRect.verticalNormalizedPosition = 1f - idx * 1f / dropdown.options.Count;

                }
            }
        }

    }
}
