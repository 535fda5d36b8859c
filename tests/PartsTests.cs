/*
 * xUnit tests for the UI widget registry, the UI helper methods, the event dispatcher, event
 * cloning and a gizmo component. The constructor builds a fresh panel for every test. Children
 * whose names end in "!" are expected to be registered under the panel's name, and other children
 * are not. The tests then read results back through UIManager, component state or the recorded
 * gizmo draws.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
    readonly GameObject _panel, _ok, _title, _plain, _volume, _hidden;
    readonly UIBase _ui;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts with its own panel and
    /// UIBase.
    /// </summary>
    public PartsTests()
    {
        Host.Start();
        _panel = new GameObject("OptionsPanel");
        _ok = Child("Ok!", typeof(Image), typeof(Button));
        _title = Child("Title!", typeof(Text));
        _plain = Child("Plain", typeof(Text));
        _volume = Child("Volume!", typeof(Slider));
        // Nesting Volume! under Plain checks that registration reaches grandchildren, not just
        // direct children.
        _volume.transform.SetParent(_plain.transform);
        _hidden = Child("Hidden!", typeof(Text));
        // Deactivated before UIBase is attached, so the later lookup proves inactive widgets are
        // registered too.
        _hidden.SetActive(false);
        // Attached last, once the whole hierarchy exists.
        _ui = _panel.AddComponent<UIBase>();
    }

    /// <summary>
    /// Creates a named object with the given components as a direct child of the panel.
    /// </summary>
    GameObject Child(string name, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(_panel.transform);
        return go;
    }

    [Fact]
    public void UIBase_RegistersBangChildrenUnderPanelName()
    {
        Assert.Same(_ok, _ui.GetWidget("Ok!"));
        Assert.Same(_title, UIManager.Instance.GetWidget("OptionsPanel", "Title!"));
        Assert.Same(_volume, _ui.GetWidget("Volume!"));
        // A registered Slider gains a UIBehaviour, while the unmarked Plain object at the next
        // assertion gets none.
        Assert.NotNull(_volume.GetComponent<UIBehaviour>());
        Assert.Null(_ui.GetWidget("Plain"));
        Assert.Null(_plain.GetComponent<UIBehaviour>());
        _hidden.SetActive(true);
        Assert.Same(_hidden, _ui.GetWidget("Hidden!"));
    }

    [Fact]
    public void UIBase_HelpersReachTheWidget()
    {
        int clicks = 0;
        var sprite = new Sprite();
        _ui.AddButtonListener("Ok!", () => clicks++);
        _ui.ChangeTextContent("Title!", "Options");
        _ui.ChangeImageSprite("Ok!", sprite);

        _ok.GetComponent<Button>().onClick.Invoke();

        Assert.Equal(1, clicks);
        Assert.Equal("Options", _title.GetComponent<Text>().text);
        Assert.Same(sprite, _ok.GetComponent<Image>().sprite);
    }

    [Fact]
    public void UIBase_HelpersIgnoreUnregisteredName()
    {
        // None of these names is registered, so these calls must simply do nothing and not throw.
        _ui.AddButtonListener("Missing!", () => { });
        _ui.ChangeTextContent("Plain", "Changed");
        _ui.ChangeImageSprite("Missing!", new Sprite());

        Assert.Equal("", _plain.GetComponent<Text>().text);
    }

    [Fact]
    public void UIBehaviour_SliderListenerHearsValueChange()
    {
        float heard = -1;
        _volume.GetComponent<UIBehaviour>().AddSliserListener(v => heard = v);

        // Assigning Slider.value raises onValueChanged, which is what the added listener hears.
        _volume.GetComponent<Slider>().value = 0.25f;

        Assert.Equal(0.25f, heard);
    }

    [Fact]
    public void UIBase_DestroyedPanelIsRemoved()
    {
        // Unity defers Object.Destroy, so the check waits until after Engine.Frame().
        Object.Destroy(_panel);
        Engine.Frame();

        Assert.Null(UIManager.Instance.GetWidget("OptionsPanel", "Ok!"));
    }

    [Fact]
    public void CEventDispatcher_DispatchReachesListenersUntilRemoved()
    {
        var dispatcher = CEventDispatcher.GetInstance();
        var args = new Hashtable { ["damage"] = 1 };
        var evt = new CBaseEvent(CEventType.OnPlayerBeHit, args, _panel);
        CBaseEvent first = null;
        int firstCalls = 0, secondCalls = 0;
        CEventListenerDelegate a = e => { first = e; firstCalls++; };
        CEventListenerDelegate b = e => secondCalls++;
        dispatcher.AddEventListener(CEventType.OnPlayerBeHit, a);
        dispatcher.AddEventListener(CEventType.OnPlayerBeHit, b);

        dispatcher.DispatchEvent(evt);
        Assert.Same(_panel, first.Sender);
        Assert.Equal(1, first.Params["damage"]);

        dispatcher.RemoveEventListener(CEventType.OnPlayerBeHit, a);
        dispatcher.DispatchEvent(evt);
        dispatcher.RemoveEventListener(CEventType.OnPlayerBeHit, b);
        dispatcher.DispatchEvent(evt);
        // Dispatches a type with no listeners, which must reach neither a nor b.
        dispatcher.DispatchEvent(new CBaseEvent((CEventType)1, _panel));

        // a heard only the first dispatch, and b heard the first and second, giving 1 and 2.
        Assert.Equal(1, firstCalls);
        Assert.Equal(2, secondCalls);
    }

    [Fact]
    public void CBaseEvent_CloneSharesArguments()
    {
        var evt = new CBaseEvent(CEventType.OnPlayerBeHit, _panel);
        var clone = evt.Clone();

        // The write through the clone shows up in evt, so both share one Params table, which
        // exists even without constructor arguments.
        clone.Params["damage"] = 2;

        Assert.Equal(2, evt.Params["damage"]);
        Assert.Equal(CEventType.OnPlayerBeHit, clone.Type);
        Assert.Same(_panel, clone.Sender);
    }

    [Fact]
    public void DrawCube_DrawsRedUnitWireCubeAtPosition()
    {
        var go = new GameObject("Marker");
        go.transform.position = new Vector3(1, 2, 3);
        go.transform.localScale = new Vector3(2, 2, 2);
        go.AddComponent<DrawCube>();

        go.SendMessage("OnDrawGizmos");

        // The size is expected to be one even though localScale is 2.
        Assert.Equal((Color.red, new Vector3(1, 2, 3), Vector3.one), Assert.Single(Gizmos.WireCubes));
    }
}
