/*
 * Steps a scrollbar value up or down from a pair of buttons. The button that reaches its end is
 * disabled and the other is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ScrollbarIncrementer : MonoBehaviour
{
    public Scrollbar Target;
    public Button TheOtherButton;
    public float Step = 0.1f;

    public void Increment()
    {
        if (Target == null || TheOtherButton == null)
            throw new System.Exception("Setup ScrollbarIncrementer first!");
        // With Step 0.1 and a value of 0.95, the sum clamps to 1, which disables this button.
        Target.value = Mathf.Clamp(Target.value + Step, 0, 1);
        this.GetComponent<Button>().interactable = !(Target.value == 1f);
        TheOtherButton.interactable = true;
    }

    public void Decrement()
    {
        if (Target == null || TheOtherButton == null)
            throw new System.Exception("Setup ScrollbarIncrementer first!");
        Target.value = Mathf.Clamp(Target.value - Step, 0, 1);
        this.GetComponent<Button>().interactable = !(Target.value == 0f);
        TheOtherButton.interactable = true;
    }
}
