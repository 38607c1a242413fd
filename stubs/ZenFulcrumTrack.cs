// Stand-in for the ZenFulcrum Track asset: a cart that rides a track, and the track's brakes. Nothing
// moves here; the host feeds the triggers that a moving cart would meet.
using UnityEngine;

namespace ZenFulcrum.Track
{
	public class TrackCart : MonoBehaviour
	{
		public Track CurrentTrack;
	}

	public class Track : MonoBehaviour
	{
		public TrackBrakes brakes = new TrackBrakes();
	}

	public class TrackBrakes
	{
		public float targetSpeed;
	}
}
