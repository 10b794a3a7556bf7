using System.Collections.Generic;
using TordeRel.InAppStore;
using UnityEngine;

/// <summary>
/// Button handler of the in-app store menu that the map opens over the level's GUI. When the store closes, it gives
/// back the GUI, the colliders and the objects that were disabled for it.
/// </summary>
[AddComponentMenu("TordeRel/Bridge/GUI/InAppStoreButtonHandler")]
public class InAppStoreButtonHandler : ButtonHandler
{
    [HideInInspector]
    public Transform Gui;
    [HideInInspector]
    public List<BoxCollider> disabledColliders;
    [HideInInspector]
    public List<GameObject> disabledGameObjects;

    public override void OnButtonPressed(Button button)
    {
        switch (button.name)
        {
            case "UnlockFreeBuildModeButton":
                FlurryHelper.LogButtonPressed("UnlockFreeBuildMode");
                if (InAppStore.DoesInstanceExist())
                    InAppStore.Instance.Purchase(InAppStoreManager.freeBuildModeProduct);
                else
                    Debug.LogWarning("No InAppStore present");
                if (InAppStoreManager.freeBuildModeUnlocked)
                    _Close();
                break;
            case "CloseButton":
                _Close();
                break;
            default:
                Debug.LogError(name + ":ButtonHandler: Unhandled button press '" + button.name + "'");
                break;
        }
    }

    public override void OnButtonEntered(Button button)
    {
    }

    public override void OnButtonExited(Button button)
    {
    }

    private void _Close()
    {
        if (disabledColliders != null)
            foreach (BoxCollider disabledCollider in disabledColliders)
                if (disabledCollider)
                    disabledCollider.enabled = true;

        if (disabledGameObjects != null)
            foreach (GameObject disabledGameObject in disabledGameObjects)
                if (disabledGameObject)
                    disabledGameObject.SetActive(true);

        if (Gui)
            Gui.GetComponent<Ingame>().enabled = true;

        Destroy(gameObject);
    }
}
