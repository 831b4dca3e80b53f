/*
 * Base for observable models. SetObservableProperty updates a field and raises PropertyChanged
 * only when the value differs, and the constructor subscribes ObserveSelfProperties to that same
 * event. That handler walks bindList and, for entries registered on the changed property, either
 * invokes a callback added with Observe or copies the new value onto another object's field or
 * property added with Bind. Targets are held by WeakReference, so registering does not keep them
 * alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Collections;

namespace Velnelix {
	/// <summary>
	/// Base class.
	/// </summary>
	public class Model : INotifyPropertyChanged {

		public Model() {
			PropertyChanged += new PropertyChangedEventHandler(ObserveSelfProperties);
		}

	    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private List<Hashtable> _bindList;
	    public List<Hashtable> bindList {
	    	get {
	    		if (_bindList == null) {
	    			_bindList = new List<Hashtable> ();
	    		}
	    		return _bindList;
	    	}
	    	set {
	    		_bindList = value;
	    	}
	    }
	
	    ~Model () {
	        bindList.Clear ();
	    }
	
	    protected void OnPropertyChanged(string name) {
	        PropertyChangedEventHandler handler = PropertyChanged;
	        if (handler != null) {
	            handler(this, new PropertyChangedEventArgs(name));
	        }
	    }
	
	    /**
	     * プロパティの値が変更された時に呼び出す
	     */
	    protected void SetObservableProperty<T>(string propertyName, ref T field, T newValue)
	    {
	        if (!EqualityComparer<T>.Default.Equals(field, newValue)) {
	            field = newValue;
	            OnPropertyChanged(propertyName);
	        }
	    }
	
	    /**
	     * プロパティの値が変更された時にcallbackを実行する
	     */
	    public void Observe(string property, Action changed)
	    {
	        // Only a weak reference is kept, so the caller must hold the delegate itself; an
	        // inline lambda with no other reference can be collected and then stops firing.
	        WeakReference reference = new WeakReference(changed);
	        Hashtable item = new Hashtable();
	        item.Add("property_name", property);
	        item.Add("weak_reference", reference);
	
	        bindList.Add(item);
	    }
	
	    /**
	     * プロパティの値が変更された時に、プロパティの値をバインド先のプロパティにバインドする
	     */
	    public void Bind(string property, object observer, string bindProperty)
	    {
	        WeakReference reference = new WeakReference(observer);
	        Hashtable item = new Hashtable();
	        item.Add("property_name", property);
	        item.Add("weak_reference", reference);
	        item.Add("bind_field_or_property_name", bindProperty);
	
	        bindList.Add(item);
	    }
	
	    public void ObserveSelfProperties(object sender, PropertyChangedEventArgs e)
	    {
			// Iterating a ToArray snapshot lets dead entries be removed from bindList inside the
			// loop.
			foreach (Hashtable item in bindList.ToArray ()) {
	
				if ((string)item["property_name"] == e.PropertyName) {
					WeakReference weakReference = item["weak_reference"] as WeakReference;
					if (weakReference.IsAlive) {
						if (weakReference.Target is Action) {
							Action callback = weakReference.Target as Action;
							callback.Invoke ();
						} else {
							// binding
							PropertyInfo observe = this.GetType ().GetProperty (e.PropertyName);
							if (observe != null) {
								// A public field on the target is tried first, then a property
								// with the same name.
								FieldInfo field = weakReference.Target.GetType ().GetField ((string)item ["bind_field_or_property_name"]);
								if (field != null) {
									field.SetValue (weakReference.Target, observe.GetValue (this, null));
								} else {
									PropertyInfo property  = weakReference.Target.GetType ().GetProperty ((string)item ["bind_field_or_property_name"]);
									property.SetValue (weakReference.Target, observe.GetValue (this, null), null);
								}
							}
						}
					} else {
						bindList.RemoveAt (bindList.IndexOf (item));
						item.Clear ();
					}
				}
			}
		}
	}
}
