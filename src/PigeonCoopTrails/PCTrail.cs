/*
 * Data types for a trail. PCTrailPoint carries a position, a forward direction and an index, and
 * it accumulates active time through a virtual Update that subclasses can extend. It also stores a
 * distance from the start that is set from outside. PCTrailRendererData is a serializable set of
 * drawing options, with a one-second default Lifetime and an empty size curve.
 */
using UnityEngine;
namespace PigeonCoopTrails{
	//It's a single point along the spline
	public class PCTrailPoint
	{
		public Vector3 Forward;
		public Vector3 Position;
		public int PointNumber;

		private float _timeActive;
		private float _distance;

		public virtual void Update(float deltaTime)
		{
			// Time only grows here; nothing in the point resets it.
			_timeActive += deltaTime;
		}
        public float TimeActive()
        {
            return _timeActive;
        }

        public void SetDistanceFromStart(float distance)
        {
            _distance = distance;
        }
        public float GetDistanceFromStart()
        {
            return _distance;
        }
	}

	//The renderer portion of the line trail
	[System.Serializable]
	public class PCTrailRendererData
	{
		public Material TrailMaterial;
		public Gradient ColorOverLife;
		public AnimationCurve SizeOverLife = new AnimationCurve();
		public float Lifetime = 1.0f;
		public float MaterialTileLength;
		public bool StretchToFit;
		
		public bool UseForwardOverride;
		public Vector3 ForwardOverride;
		public bool ForwardOverideRelative;
	}
}
