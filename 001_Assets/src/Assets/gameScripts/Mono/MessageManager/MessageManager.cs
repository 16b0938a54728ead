/*
 * A message bus keyed by MessageID. Register wraps an Action<object> in a MessageUnion and appends
 * it to that ID's list. SendMessage invokes every listener for the ID in registration order with
 * the payload. Remove drops all entries holding an equal delegate. Awake publishes the static
 * instance, and Init clears every registration. A static helper turns an ID's name into an "On…"
 * callback name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// 消息工厂
/// </summary>
public class MessageManager : MonoBehaviour
{
    public static MessageManager instance;

    /// <summary>
    /// 一种消息类型对应一条List消息队列
    /// </summary>
    private Dictionary<MessageID, List<MessageUnion>> m_MessageMap
        = new Dictionary<MessageID, List<MessageUnion>>();
	public void Awake ()
    {
        instance = this;
    }
    public void Init()
    {
        // Drops the listeners of every message ID, including registrations made by other objects.
        m_MessageMap.Clear();
    }
    #region 已绑定

    /// <summary>
    /// 消息广播
    /// </summary>
    /// <param name="_id">消息类型</param>
    /// <returns></returns>
    public void Register(MessageID _id, Action<object> _action)
    {
        // No duplicate check: registering the same action twice makes each send call it twice,
        // while a single Remove deletes both entries.
        MessageUnion union = new MessageUnion(_action);
        RegisterListener(_id,union);
    }
    /// <summary>
    /// 消息注册
    /// </summary>
    /// <param name="messageID">消息类型</param>
    /// <param name="listener">继承MesListenner的需要响应消息的接收者对象</param>
    private void RegisterListener(MessageID messageID, MessageUnion union)
    {
        //判断消息字典是否已存在该类消息
        if (m_MessageMap.ContainsKey(messageID))
        {
            //存在则在该消息队列尾部添加该响应对象
            m_MessageMap[messageID].Add(union);
        }
        else
        {
            List<MessageUnion> list = new List<MessageUnion>();
            list.Add(union);
            //不存在则新建消息队列保存该响应对象以键值对方式更新至消息字典中
            m_MessageMap.Add(messageID, list);
        }
    }
    /// <summary>
    /// 向消息队列发送消息
    /// </summary>
    /// <param name="_id">消息类型</param>
    public void SendMessage(MessageID _id)
    {

        SendMessage(_id, null);
    }
    /// <summary>
    /// 向消息队列发送消息
    /// </summary>
    /// <param name="_id">消息类型</param>
    /// <param name="_msg">消息附带的内容</param>
    public void SendMessage(MessageID _id, object _msg)
    {
        object msg = _msg;
        if (msg == null)
        {
            // A null payload, including the one from the single-argument overload, is replaced by
            // a fresh object, so listeners never receive null.
            msg = new object();
        }
        if (m_MessageMap.ContainsKey(_id))
        {
            //复制一份再发，监听者在回调里移除自己时不跳过后面的
            List<MessageUnion> list = new List<MessageUnion>(m_MessageMap[_id]);
            // Because this loop runs over a snapshot, listeners registered during a send are first
            // called on the next send.
            for (int i = 0; i < list.Count; i++)
            {
                MessageUnion mu = list[i];
                // An exception thrown by a listener propagates out of SendMessage, and the
                // listeners after it are not called for this message.
                mu.GetDelegate().Invoke(msg);
            }
        }
    }
    #endregion

    #region 取消绑定方法
    /// <summary>
    /// 消息类型转拼接为函数名
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static string MessageCallbackFuncName(MessageID _id)
    {
        string str = _id.ToString();
        // Requires an underscore followed by at least one character. A value named A_B_Start
        // yields "OnStart", while a name with no underscore, or one ending in "_", yields an empty
        // string.
        if (str.Contains("_") && str.Length > str.LastIndexOf("_") + 1)
        {
            str = "On" + str.Substring((str.LastIndexOf('_')) + 1);
            return str;
        }
        return string.Empty;
    }
    /// <summary>
    /// 删除 Action
    /// </summary>
    /// <param name="_id">消息类型</param>
    /// <param name="_action">Action</param>
    public void Remove(MessageID _id, Action<object> _action)
    {
        if (m_MessageMap.ContainsKey(_id) && m_MessageMap[_id].Count > 0 &&_action!=null)
        {
            // Delegate equality compares target and method, so a new lambda with the same body
            // will not match. The original delegate instance, or a method group on the same
            // object, is needed to unregister.
            m_MessageMap[_id].RemoveAll(
               delegate (MessageUnion union)
               {
                   if (union.GetDelegate() == null)
                   {
                       return false;
                   }
                   return union.GetDelegate().Equals(_action);
               });

        }

    }
    #endregion

}
