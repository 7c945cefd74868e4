// Stand-in for the engine (UnityEngine): Transform, the parent and child hierarchy in 3D space.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform padre;
		[NonSerialized] internal List<Transform> hijos = new List<Transform>();
		Vector3 posLocal;
		Quaternion rotLocal = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return padre; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform nuevo, bool mantenerMundo)
		{
			Vector3 p = position; Quaternion r = rotation;
			if (padre != null) padre.hijos.Remove(this);
			padre = nuevo;
			if (nuevo != null) nuevo.hijos.Add(this);
			if (mantenerMundo) { position = p; rotation = r; }
		}
		public Transform root { get { Transform t = this; while (t.padre != null) t = t.padre; return t; } }
		public int childCount { get { return hijos.Count; } }
		public Transform GetChild(int i) { return hijos[i]; }
		public IEnumerator GetEnumerator() { return hijos.ToArray().GetEnumerator(); }

		public Transform Find(string nombre)
		{
			string[] partes = nombre.Split('/');
			Transform t = this;
			foreach (string p in partes)
			{
				Transform h = null;
				foreach (Transform c in t.hijos) if (c.gameObject.name == p && !c.destruido) { h = c; break; }
				if (h == null) return null;
				t = h;
			}
			return t;
		}
		public Transform FindChild(string nombre) { return Find(nombre); }

		public Vector3 localPosition { get { return posLocal; } set { posLocal = value; } }
		public Quaternion localRotation { get { return rotLocal; } set { rotLocal = value.Util; } }
		public Vector3 localEulerAngles { get { return rotLocal.eulerAngles; } set { rotLocal = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return padre == null ? posLocal : padre.TransformPoint(posLocal); }
			set { posLocal = padre == null ? value : padre.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return padre == null ? rotLocal : padre.rotation * rotLocal; }
			set { rotLocal = padre == null ? value.Util : Quaternion.Inverse(padre.rotation) * value.Util; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(p, localScale); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / localScale.x, l.y / localScale.y, l.z / localScale.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 d) { Translate(d, Space.Self); }
		public void Translate(Vector3 d, Space s) { position += s == Space.Self ? rotation * d : d; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space s)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (s == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }
		public void RotateAround(Vector3 punto, Vector3 eje, float angulo)
		{
			Quaternion q = Quaternion.AngleAxis(angulo, eje);
			position = punto + q * (position - punto);
			rotation = q * rotation;
		}
		public void LookAt(Transform objetivo) { LookAt(objetivo.position); }
		public void LookAt(Vector3 punto)
		{
			Vector3 d = punto - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
		}
		public void LookAt(Vector3 punto, Vector3 arriba) { LookAt(punto); }
		public bool IsChildOf(Transform t) { for (Transform x = this; x != null; x = x.padre) if (x == t) return true; return false; }
	}
}
