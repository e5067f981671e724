using System.Collections.Generic;

// The gate in front of the battle's PLAY_DATA: while a scene plays (lock_on .. unlock), arriving messages wait
// in order and are handled, one after another, when it unlocks.
public class CPlaydataDispatcher : CSingleton<CPlaydataDispatcher>
{
    CBattlePlayListener listener;
    Queue<Dictionary<byte, object>> waiting = new Queue<Dictionary<byte, object>>();
    Dictionary<byte, object> replaying;
    bool locked;

    // a new battle: its listener takes the network messages
    public void listen(CBattlePlayUI play_ui)
    {
        // Messages left from the previous battle are dropped, and the new battle starts unlocked.
        waiting.Clear();
        locked = false;
        listener = new CBattlePlayListener();
        listener.initialize(play_ui);
        CSingletonMonobehaviour<CNetworkManager>.Instance.change_listener(listener);
    }

    // true: the message waits and is not to be handled now
    public bool run(Dictionary<byte, object> data)
    {
        // The message being replayed is let through, so the listener handles it instead of
        // queueing it again.
        if (data == replaying)
        {
            return false;
        }
        // While unlocked with nothing waiting, a message is handled at once. If older ones still
        // wait, it queues behind them to keep the order.
        if (!locked && waiting.Count == 0)
        {
            return false;
        }
        waiting.Enqueue(data);
        return true;
    }

    public void lock_on()
    {
        locked = true;
    }

    public void unlock()
    {
        locked = false;
        // The loop stops when a handled message locks again; the rest wait for the next unlock.
        // The replaying check keeps an unlock made during handling from starting a second drain.
        while (!locked && replaying == null && waiting.Count > 0)
        {
            replaying = waiting.Dequeue();
            listener.on_playdata(replaying);
            replaying = null;
        }
    }
}
