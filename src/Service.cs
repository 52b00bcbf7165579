/// <summary>
/// The pancake tower's bridge to the Android activity, adding the toast and the UI type.
/// </summary>
public class Service : Service_pelvetec
{
    public void CallShowToast(string text)
    {
        CurrentActivity().Call("show_Toast", text);
    }

    public void CallUIType()
    {
        CurrentActivity().Call("get_UI_Type");
    }
}
