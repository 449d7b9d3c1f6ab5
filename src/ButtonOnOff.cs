/*
 * A base two-state toggle that shows either its child named "Enable" or its child named "Disable".
 * It keeps IsEnable in step with the Enable child and calls the HandleButton hook after every
 * change. A click flips the state through OnOff, while SetOn forces a given state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonOnOff : BaseController
{
    protected Button m_Button;
    protected Transform m_Enable;
    protected Transform m_Disable;

    protected bool IsEnable = true;
    protected void Awake()
    {
        m_Button = GetComponent<Button>();
        m_Enable = transform.Find("Enable");
        m_Disable = transform.Find("Disable");
    }
    protected virtual void Start()
    {
        m_Button.onClick.AddListener(() =>
        {
            OnOff();
        });
    }
    protected void OnOff()
    {
        m_Enable.gameObject.SetActive(!m_Enable.gameObject.activeSelf);
        // Disable is set from Enable's new state, so only one of the two stays active.
        m_Disable.gameObject.SetActive(!m_Enable.gameObject.activeSelf);
        IsEnable = m_Enable.gameObject.activeSelf;
        HandleButton();
    }
    public virtual void SetOn(bool isOn = true)
    {
        m_Enable.gameObject.SetActive(isOn);
        m_Disable.gameObject.SetActive(!m_Enable.gameObject.activeSelf);
        IsEnable = m_Enable.gameObject.activeSelf;
        HandleButton();
    }
    protected virtual void HandleButton()
    {
    }
}
