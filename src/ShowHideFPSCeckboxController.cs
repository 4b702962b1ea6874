/*
 * Mirrors AppConfig.enableFPS in the attached toggle and, when toggled, writes the value back to
 * AppConfig and to BasicProfiler.ShowFPS so the counter shows or hides at once.
 */
using ThriftProtocol;
using UnityEngine;

[RequireComponent(typeof(UIToggle))]
public class ShowHideFPSCeckboxController : MonoBehaviour
{
    UIToggle checkBox;
    private readonly string showFPSKey = "showFPSCounter";

    void Start()
    {
        checkBox = transform.GetComponent<UIToggle>();
        if (checkBox != null)
        {
            checkBox.value = AppConfig.enableFPS;
        }
    }

    public void onToggle()
    {
        if (checkBox != null)
        {
            AppConfig.enableFPS = checkBox.value;
            BasicProfiler profiler = Singleton<BasicProfiler>.Instance;
            profiler.ShowFPS = checkBox.value;
        }
    }
}
