using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

    
/// <summary>
/// Button that fires an Animator "Pressed" trigger on a left-pointer press and invokes its
/// UnityEvent 0.1 s later, so click handlers run after the animation has begun. It needs an
/// Animator on the same GameObject, which Start fetches.
/// </summary>
public class AnimatedButton : UIBehaviour, IPointerDownHandler
{
    public bool interactable = true;
    private Animator m_animator;

    protected override void Start()
    {
        base.Start();
        m_animator = this.GetComponent<Animator>();
    }

    [Serializable]
    public class ButtonClickedEvent : UnityEvent { };

    [SerializeField]
    private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

    public ButtonClickedEvent onClick
    {
        get
        {
            return m_OnClick;
        }
        set
        {
            m_OnClick = value;
        }
    }

    /// <summary>
    /// Acts on press, not release; right and middle buttons are ignored, and so is any press while
    /// not interactable.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        if (!interactable)
            return;

        Press();
    }
    
    private void Press()
    {
        if (!IsActive())
            return;

        m_animator.SetTrigger("Pressed");

        // Invoke looks the method up by name, so renaming InvokeOnClickAction makes the click do
        // nothing.
        Invoke("InvokeOnClickAction", 0.1f);
    }

    private void InvokeOnClickAction()
    {
        m_OnClick.Invoke();
    }
}
