public class InputEvent
{
    public InputEventType type;

    public InputEvent(InputEventType type, object sender = null)
    {
        this.type = type;
    }
}
