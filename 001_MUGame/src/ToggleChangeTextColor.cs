/*
 * Sets a Text's color from the state of a Toggle on the same object, and applies it once at Start
 * so the first color matches the Toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleChangeTextColor : MonoBehaviour {

    public Text m_TargetText;
    public Color m_SelectColor = Color.white;
    public Color m_UnSelectColor = Color.white;

	// Use this for initialization
	void Start () {
        Toggle toggle = GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.onValueChanged.AddListener(OnValueChange);
            OnValueChange(toggle.isOn);
        }
	}

    void OnValueChange(bool b)
    {
        if (m_TargetText != null)
        {
            m_TargetText.color = b ? m_SelectColor : m_UnSelectColor;
        }
    }
}
