// Stand-in for the engine (UnityEngine): Instantiate copies an object, its children and components
// with their field values, and points references inside the copy at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Clonador
	{
		internal static Object Clonar(Object original, Vector3? posicion, Quaternion? rotacion)
		{
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> mapa = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copia = Copiar(go, null, mapa);
			copia.name = go.name + "(Clone)";
			foreach (var par in mapa.ToArray()) if (par.Key is Component c) Campos(c, (Component)par.Value, mapa);
			copia.transform.position = posicion ?? go.transform.position;
			copia.transform.rotation = rotacion ?? go.transform.rotation;
			foreach (var par in mapa.ToArray())
				if (par.Value is Component c && !(c is Transform)) Motor.ComponenteNuevo(c);
			return original is Component oc ? (Object)mapa[oc] : copia;
		}

		static GameObject Copiar(GameObject go, Transform padre, Dictionary<Object, Object> mapa)
		{
			GameObject copia = new GameObject(go.name);
			copia.tag = go.tag; copia.layer = go.layer; copia.activo = go.activo;
			mapa[go] = copia;
			mapa[go.transform] = copia.transform;
			copia.transform.localScale = go.transform.localScale;
			if (padre != null) copia.transform.SetParent(padre, false);
			copia.transform.localPosition = go.transform.localPosition;
			copia.transform.localRotation = go.transform.localRotation;
			foreach (Component c in go.componentes)
			{
				if (c is Transform || c.destruido) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.Enlazar(copia);
				copia.componentes.Add(n);
				mapa[c] = n;
			}
			foreach (Transform h in go.transform.hijos) Copiar(h.gameObject, copia.transform, mapa);
			return copia;
		}

		static void Campos(Component de, Component a, Dictionary<Object, Object> mapa)
		{
			if (de is Transform) return;
			for (Type t = de.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unity copies only serialized fields (public ones or those marked
					// SerializeField), so a clone's private fields keep their initial values
					// there. This stub copies every instance field, private ones included, and
					// skips only NonSerialized and readonly fields.
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					f.SetValue(a, Valor(f.GetValue(de), mapa));
				}
		}

		static object Valor(object v, Dictionary<Object, Object> mapa)
		{
			if (v is Object o) return mapa.TryGetValue(o, out Object n) ? n : o;
			if (v is Array arr)
			{
				Array nuevo = (Array)arr.Clone();
				for (int i = 0; i < nuevo.Length; i++) nuevo.SetValue(Valor(arr.GetValue(i), mapa), i);
				return nuevo;
			}
			if (v is IList lista && v.GetType().IsGenericType)
			{
				IList nueva = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in lista) nueva.Add(Valor(x, mapa));
				return nueva;
			}
			return v;
		}
	}
}
