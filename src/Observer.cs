/*
 * Relays events raised by a Subject to a TcpObserver's handleTCPResponse while subscribed.
 */
using System;

public class Observer
{
    Subject subject;
    TcpObserver logic;

    public Observer(Subject subject, TcpObserver logic)
    {
        this.subject = subject;
        this.logic = logic;
    }


    public void Subscribe()
    {
        subject.eventHandler += new EventHandler(ForwardResponse);
    }

    public void UnSubscribe()
    {
        // Removing a new delegate still works, because delegates compare equal by target and
        // method.
        subject.eventHandler -= new EventHandler(ForwardResponse);
    }

    private void ForwardResponse(object sender, EventArgs e)
    {
        // The cast throws InvalidCastException if the event args are not a ResponseEvent.
        ResponseEvent responseEvet = (ResponseEvent)e;
        logic.handleTCPResponse(responseEvet.response);
    }
}
