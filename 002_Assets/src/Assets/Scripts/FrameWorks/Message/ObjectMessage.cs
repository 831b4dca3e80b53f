/*
 * A Message that also carries an arbitrary object in obj. The constructors without a value leave
 * MessageValue empty, and only the first sets MessageSource.
 */
using UnityEngine;

public class ObjectMessage : Message {

    public ObjectMessage(GameObject s, string n, object o) : base(s, n)
    {
        this.obj = o;
    }
    public ObjectMessage(string n, string v, object o) : base(n, v)
    {
        this.obj = o;
    }
    public ObjectMessage(string n, object o) : base(n, System.String.Empty)
    {
        this.obj = o;
    }
    public ObjectMessage(string n, object o, Message.Callback cb) : base(n, System.String.Empty)
    {
		this.obj = o;
		this.callback = cb;
    }

    public object obj;
}
