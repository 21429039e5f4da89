/*
 * Button component whose inspector-set function and parameter are forwarded to the shared
 * UIButtonManager on click.
 */
using UnityEngine;

public class UIButtonOnClick : MonoBehaviour {

    public EUIButtonFunctions function;
    public string parameter;
    private VservPlugin vservPlugin;

    public void OnClick()
    {
        Debug.Log("Here is the back key");
        UIButtonManager.Instance.OnClick(function, parameter);

    }
}
