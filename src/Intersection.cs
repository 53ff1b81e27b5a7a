/*
 * Static helpers for intersection tests on Unity vectors: a private test that says whether two 2D
 * segments cross, and a public one that finds where two coplanar 3D lines meet within the first
 * segment.
 */
using UnityEngine;

/// <summary>
/// intersection utility class
/// </summary>
public class Intersection
{
	
	
	/// <summary>
	/// With a = p2-p1, b = p3-p4 and c = p1-p3, s and t are numerators and bottom is their shared
	/// denominator. The segments cross only when both numerators lie between 0 and bottom, with the
	/// same sign as bottom. Example: p1=(0,0), p2=(2,0), p3=(1,-1), p4=(1,1) gives s=2, t=2 and
	/// bottom=4, so the result is true and the crossing is halfway along the first segment.
	/// </summary>
	static private bool FasterLineSegmentIntersection(Vector2 p1,Vector2 p2, Vector2 p3, Vector2 p4){
		
		Vector2 RightSegmentBegin =p2 - p1,
		 RightSegmentEnd = p3 - p4,
		 LeftSegmentBegin = p1 - p3;

		


		
		 float s = ((RightSegmentEnd.y * LeftSegmentBegin.x) - (RightSegmentEnd.x * LeftSegmentBegin.y));

		 float bottom = ((RightSegmentBegin.y * RightSegmentEnd.x) - (RightSegmentBegin.x * RightSegmentEnd.y));

		float t = ((RightSegmentBegin.x * LeftSegmentBegin.y) - (RightSegmentBegin.y * LeftSegmentBegin.x));

		float top = bottom;


	
		bool intersection = true;
		// A zero denominator means the segments are parallel or collinear, which is reported as no
		// intersection.
		if (bottom == 0|| top==0) {
			intersection=false;	
		} else {
		if (bottom > 0) {
			if (s < 0 || s > bottom) {
				intersection= false;	
			}
		} else if (s > 0 || s < bottom) {
			intersection= false;	
		}

		// top equals bottom here, so t is checked against the same range as s.
		if (intersection && top > 0) {
			if (t < 0 || t > top) {
				intersection= false;	
			}
		} else if (t > 0 || t < top) {
			intersection= false;		
		}
	}
		return intersection;
		
		
	}

	/// <summary>
	/// Returns true if the supplied lines intersect with each other within the first segment and updates the intersection
	/// reference to be the intersection point. If the lines are not coplanar, parallel or meet outside the first segment
	/// then the function returns false and the intersection point is Vector3.zero.
	/// </summary>
	public static bool LineLineIntersection(out Vector3 intersection, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
	{

		intersection = Vector3.zero;

		// A planarFactor near zero means the offset between the lines lies in the plane both
		// directions span, so the lines are coplanar.
		Vector3 lineVec3 = linePoint2 - linePoint1;
		Vector3 crossVec1and2 = Vector3.Cross(lineVec1, lineVec2);
		Vector3 crossVec3and2 = Vector3.Cross(lineVec3, lineVec2);

		float planarFactor = Vector3.Dot(lineVec3, crossVec1and2);

		//is coplanar
		if(Mathf.Abs(planarFactor) < 0.00001f)
		{
			// s is the fraction along lineVec1. Parallel lines make both cross products zero, so s
			// becomes NaN and fails the range test. Example: linePoint1=(0,0,0), lineVec1=(2,0,0),
			// linePoint2=(1,-1,0), lineVec2=(0,2,0) gives 8/16 = 0.5, so the result is (1,0,0).
			float s = Vector3.Dot(crossVec3and2, crossVec1and2)/crossVec1and2.sqrMagnitude;
			if (s >= 0.0f && s <= 1.0f)
			{
				intersection = linePoint1 + (lineVec1 * s);
				return true;
			}
			else
			{
				return false;
			}
			
		}
		else
		{
			return false;
		}
	}



}
