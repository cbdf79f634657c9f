/*
 * Waits one frame, then finds the caret child named after the input field and gives its renderer
 * the default UI material with a white texture.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SetInputFieldTexture : UIBehaviour {

    public InputField inputField;

    IEnumerator Start() {
        yield return null;
        if (inputField == null) {
            inputField = GetComponent<InputField>();
        }
        if (inputField != null) {
            // If there is no child named "<field name> Input Caret", Find returns null and
            // GetComponent throws.
            inputField.transform.Find(inputField.transform.name + " Input Caret").GetComponent<CanvasRenderer>().SetMaterial(Graphic.defaultGraphicMaterial, Texture2D.whiteTexture);
        }
    }
}
