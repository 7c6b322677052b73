using System.Collections.Generic;

/// <summary>
/// 事件中心：按名字注册回调，DispatchEvent 时把数据发给所有回调
/// </summary>
public class EventManager
{
    private static EventManager instance;
    public static EventManager GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventManager();
            }
            return instance;
        }
    }

    private Dictionary<string, List<Event_CallBack>> events = new Dictionary<string, List<Event_CallBack>>();

    public void AddEventListener(string name, Event_CallBack callBack)
    {
        List<Event_CallBack> list;
        if (!events.TryGetValue(name, out list))
        {
            list = new List<Event_CallBack>();
            events[name] = list;
        }
        if (!list.Contains(callBack))
        {
            list.Add(callBack);
        }
    }

    public void RemoveEventListener(string name, Event_CallBack callBack)
    {
        List<Event_CallBack> list;
        if (events.TryGetValue(name, out list))
        {
            list.Remove(callBack);
        }
    }

    public void DispatchEvent(string name, object data = null)
    {
        List<Event_CallBack> list;
        if (!events.TryGetValue(name, out list))
        {
            return;
        }
        // 先复制一份，回调里可能会移除自己
        foreach (Event_CallBack callBack in list.ToArray())
        {
            callBack(data);
        }
    }
}
