/*
 * Decides on start between login and registration: without a valid auth token it broadcasts
 * TitleScreen.Register with a ParamRegister filled with device, language, timezone and a fixed
 * unit type and name, otherwise TitleScreen.Login. When TitleScreen.Logged arrives it loads the
 * ScenarioViewer scene.
 */
using Velnelix.RequestParameter;
using UnityEngine;

public class AutoRegister : MonoBehaviour
{
    private ParamRegister paramRegister = new ParamRegister();

    private void Awake()
    {
        // Registered in Awake so the listener exists before Start sends either message.
        MessageManager.Instance.RegisterListener(new Listener("TitleScreen.Logged", gameObject, "logged"));
    }

    private void Start()
    {
        if (!Velnelix.ServerAccess.APILogin.AuthTokenCheck())
        {
            register();
        }
        else
        {
            MessageManager.Instance.SendToListeners(new Message("TitleScreen.Login", string.Empty));
        }
    }

    private void register()
    {
        paramRegister.terminal_info += " / " + SystemInfo.operatingSystem;
        paramRegister.language = VELNELIX.GAME.language;
        paramRegister.timezone = VELNELIX.GAME.timezone;
        paramRegister.first_unit_type = "1";
        paramRegister.member_name = "dummy_test";
            var message = new ObjectMessage("TitleScreen.Register", paramRegister);

        MessageManager.Instance.SendToListeners(message);
    }

    private void logged(Message m)
    {
        Application.LoadLevel("ScenarioViewer");
    }
}
