// Stands in for the Unity engine: the objects and components that scripts are built from.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool m_bDestroyed;

		internal virtual bool IsDestroyed()
		{
			return m_bDestroyed;
		}

		/// <summary>
		/// Clones a prefab into the scene: a fresh component of each type with its public fields
		/// copied. Lists and arrays are copied, not shared, and each renderer gets its own material.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject pSource = (GameObject)original;
			GameObject pClone = new GameObject(pSource.name + "(Clone)");
			pClone.tag = pSource.tag;
			pClone.SetActive(pSource.activeSelf);
			pClone.transform.position = position;
			pClone.transform.localScale = pSource.transform.localScale;
			foreach (Component pComponent in pSource.m_Components)
			{
				if (pComponent is Transform)
					continue;
				Component pNew = (Component)Activator.CreateInstance(pComponent.GetType());
				pNew.gameObject = pClone;
				foreach (FieldInfo pField in pComponent.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object pValue = pField.GetValue(pComponent);
					if (pValue is Array)
						pValue = ((Array)pValue).Clone();
					else if (pValue is IList)
						pValue = Activator.CreateInstance(pField.FieldType, pValue);
					else if (pValue is Material)
						pValue = new Material((Material)pValue);
					pField.SetValue(pNew, pValue);
				}
				pClone.m_Components.Add(pNew);
			}
			return pClone;
		}

		public static void Destroy(Object obj)
		{
			obj.m_bDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).m_bKeep = true;
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool bANull = (object)a == null || a.IsDestroyed();
			bool bBNull = (object)b == null || b.IsDestroyed();
			if (bANull || bBNull)
				return bANull && bBNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal override bool IsDestroyed()
		{
			return m_bDestroyed || gameObject.IsDestroyed();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bStarted;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> m_Components = new List<Component>();
		internal bool m_bActive = true;
		internal bool m_bKeep;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.m_Objects.Add(this);
		}

		public bool activeSelf { get { return m_bActive; } }

		// Inactive while a parent is inactive.
		public bool activeInHierarchy
		{
			get { return m_bActive && !IsDestroyed() && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			m_bActive = value;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component pComponent in m_Components)
			{
				if (pComponent is T)
					return (T)pComponent;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T pComponent = new T();
			pComponent.gameObject = this;
			m_Components.Add(pComponent);
			return pComponent;
		}

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject pObject in Engine.m_Objects)
			{
				if (pObject.name == name && pObject.activeInHierarchy)
					return pObject;
			}
			return null;
		}

		/// <summary>Calls the method of that name, private ones too, on each component.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component pComponent in m_Components.ToArray())
				Engine.Call(pComponent, methodName, value);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public void Rotate(Vector3 eulerAngles)
		{
			// Nothing is drawn, so the way a plane faces has no effect here.
		}
	}
}
