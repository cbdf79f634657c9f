public class Subject
{
    private string response;
    public event System.EventHandler eventHandler;
    public void setResponse(string res)
    {
        this.response = res;
    }
    /// <summary>
    /// Sends the stored response to every subscriber; nothing is sent when there are no
    /// subscribers.
    /// </summary>
    public void NotifyObservers()
    {
        if (eventHandler != null)
        {
            ResponseEvent e = new ResponseEvent();
            e.response = response;
            eventHandler(this, e);
        }
    }
}
