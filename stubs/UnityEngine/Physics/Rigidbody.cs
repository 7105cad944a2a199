// Stand-in of the Unity engine: Rigidbody (integrated by Physics each FixedUpdate step). Plain implementation, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		float m = 1;
		internal Vector3 v, w, aF, dV, aW, dW, kv, com, inI = new Vector3(6, 6, 6);
		internal bool comSet;
		internal int sleep;
		internal Vector3? mp;
		internal Quaternion? mr;
		internal List<Collider> cols, cand;

		public float drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;

		public float mass { get => m; set => m = Math.Max(value, 1e-7f); }
		public Vector3 velocity { get => v; set { v = value; sleep = 0; } }
		public Vector3 angularVelocity { get => w; set { w = value; sleep = 0; } }
		public Vector3 position { get => transform.position; set { transform.position = value; sleep = 0; } }
		public Quaternion rotation { get => transform.rotation; set { transform.rotation = value; sleep = 0; } }
		public Vector3 centerOfMass { get => com; set { com = value; comSet = true; } }
		public Vector3 worldCenterOfMass => transform.position + transform.rotation * com;

		public void MovePosition(Vector3 position) { mp = position; sleep = 0; }
		public void MoveRotation(Quaternion rot) { mr = rot; sleep = 0; }
		public bool IsSleeping() => sleep >= 10;
		public void WakeUp() => sleep = 0;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			sleep = 0;
			if (mode == ForceMode.Force) aF += force / m;
			else if (mode == ForceMode.Acceleration) aF += force;
			else dV += mode == ForceMode.Impulse ? force / m : force;
		}
		// Torques go through the inertia (diagonal, from the colliders' extent) for Force and Impulse.
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			sleep = 0;
			if (mode == ForceMode.Force) aW += Vector3.Scale(torque, inI) / m;
			else if (mode == ForceMode.Acceleration) aW += torque;
			else dW += mode == ForceMode.Impulse ? Vector3.Scale(torque, inI) / m : torque;
		}
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}

		internal override void InternalOnAdded() { Physics.bodies.Add(this); Physics.bodyVersion++; }
		internal override void InternalOnRemoved() { Physics.bodies.Remove(this); Physics.bodyVersion++; }
	}
}
