// Plain stand-in of the Final IK plug-in: they keep what they are given and answer not available where asked. The solvers
// keep their target and weight; no bone is moved.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
	[Serializable]
	public class IKSolver
	{
		public Vector3 IKPosition;

		float weight = 1f;

		public void SetIKPosition(Vector3 position) { IKPosition = position; }

		public void SetIKPositionWeight(float w) { weight = Mathf.Clamp01(w); }

		public float GetIKPositionWeight() { return weight; }

		public void Update() { }
	}

	public class SolverManager : MonoBehaviour
	{
		/// <summary>Stops the automatic update; the caller updates the solver itself.</summary>
		public void Disable() { enabled = false; }
	}

	public class AimIK : SolverManager
	{
		public IKSolver solver = new IKSolver();

		public IKSolver GetIKSolver() { return solver; }
	}

	public class CCDIK : SolverManager
	{
		public IKSolver solver = new IKSolver();

		public IKSolver GetIKSolver() { return solver; }
	}

	public class FABRIK : SolverManager
	{
		public IKSolver solver = new IKSolver();

		public IKSolver GetIKSolver() { return solver; }
	}
}
