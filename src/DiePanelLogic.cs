/*
 * Shows the death panel: it finds its backdrop and two buttons among its children by name, fades
 * the backdrop in, and wires the buttons to reload either the current level or the menu scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DiePanelLogic : MonoBehaviour
{
    private Image _dieBg;

    private string _nowLevelId;

    private Button _restartBt;
    private Button _backMenuBt;

    // Start is called before the first frame update
    private void Start()
    {
        GetNeedUiComponents();

        // Color.clear is black with zero alpha, so the fade brings the backdrop to black at 0.8
        // alpha over 1.5 seconds.
        _dieBg.color = Color.clear;
        _dieBg.DOFade(0.8f, 1.5f);

        // It is captured in Start so Restart reloads the level that was active when the panel
        // appeared.
        _nowLevelId = SceneManager.GetActiveScene().name;

        _restartBt.onClick.AddListener(ReStart);
        _backMenuBt.onClick.AddListener(BackMenu);
    }

    private void GetNeedUiComponents()
    {
        Transform[] allChildren = GetComponentsInChildren<Transform>();

        for (int i = allChildren.Length - 1; i >= 0; i--)
        {
            if (allChildren[i].name.Equals("DieBg")) _dieBg = allChildren[i].GetComponent<Image>();

            if (allChildren[i].name.Equals("Restart")) _restartBt = allChildren[i].GetComponent<Button>();

            if (allChildren[i].name.Equals("BackMenu")) _backMenuBt = allChildren[i].GetComponent<Button>();
        }
    }

    private void BackMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    private void ReStart()
    {
        SceneManager.LoadScene(_nowLevelId);
    }
}
