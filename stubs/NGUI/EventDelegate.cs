// Stand-in for NGUI's EventDelegate: only its Callback type is used.
public class EventDelegate
{
    public delegate void Callback();
}
