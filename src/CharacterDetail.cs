using UnityEngine;

// The shop's character detail view; panelReward is its reward popup.
public class CharacterDetail : MonoBehaviour
{
    public Behaviour panelReward;
}
