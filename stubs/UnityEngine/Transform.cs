// Stand-in for the engine (UnityEngine): Transform, the parent and child hierarchy in 3D space.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{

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
		/// <summary>
		/// In this stub only world position and rotation are kept, unlike Unity, whose SetParent
		/// with worldPositionStays also adjusts local scale.
		/// </summary>
		public void SetParent(Transform nuevo, bool mantenerMundo)
		{
			Vector3 p = position; Quaternion r = rotation;
			if (padre != null) padre.hijos.Remove(this);
			padre = nuevo;
			if (nuevo != null) nuevo.hijos.Add(this);
			if (mantenerMundo) { position = p; rotation = r; }
		}
		public Transform root { get { Transform t = this; while (t.padre != null) t = t.padre; return t; } }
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

		/// <summary>
		/// This stub applies only this transform's own localScale and not its parents', unlike
		/// Unity, which applies the whole chain of scales.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(p, localScale); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / localScale.x, l.y / localScale.y, l.z / localScale.z);
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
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
	}
}
