using System;
using UnityEngine;
/// <summary>
/// 消息类并集
/// </summary>
public class MessageUnion
{
    /// <summary>
    /// 消息监听
    /// </summary>
    private object m_MesObj;
    /// <summary>
    /// 响应消息事件
    /// </summary>
    private Action<object> m_Delegate;
    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="_listener">继承MesListenner的需要响应消息的接收者对象</param>
    public MessageUnion(UnityEngine.Object _listener)
    {
        this.m_MesObj = _listener ;
    }
    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="_delegate">委托</param>
    public MessageUnion(Action<object> _delegate)
    {
        this.m_Delegate = _delegate;
    }

    /// <summary>
    /// 获得消息接收者对象
    /// </summary>
    /// <returns></returns>
    public object GetMesObj()
    {
        return m_MesObj;
    }
    /// <summary>
    /// 获得响应消息事件
    /// </summary>
    /// <returns></returns>
    public Action<object> GetDelegate()
    {
        return this.m_Delegate;
    }
}
