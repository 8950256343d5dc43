/*
 * Serializable camera settings stored as flat floats, rebuilt into a Unity vector and quaternion
 * on each read.
 */
using System;
using UnityEngine;

namespace Avatar
{
	[Serializable]
	public class ActionCameraData
	{
		public float px;

		public float py;

		public float pz;

		public float rx;

		public float ry;

		public float rz;

		public float rw;

		public float fieldOfView;

		public float farClipPlane;

		public float nearClipPlane;

		public bool allowHDR;

		public Vector3 localPosition => new Vector3(px, py, pz);

		/// <summary>
		/// Components are used as stored, without normalizing.
		/// </summary>
		public Quaternion localRotation => new Quaternion(rx, ry, rz, rw);
	}
}
