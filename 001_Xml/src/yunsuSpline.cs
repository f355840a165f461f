/*
 * Moves an object along a SplineController path at an even pace by turning a travelled distance
 * into a point on the curve. Init samples the spline at splinePointCount evenly spaced points from
 * its start to its end, stores each step's straight-line length in curSplinePoint and sums them
 * into sForSpline. The two lookup methods walk the shared cursor (index, curSForSpline) forward
 * one segment at a time, so they keep state between calls and expect distances that never
 * decrease; Init must run again to start over.
 */
using UnityEngine;

public class yunsuSpline : MonoBehaviour {
	public enum KeepKind
	{
		NONE,
		SPLINE,
		SPEED
	}
	public int splinePointCount;
	 [HideInInspector]
	 public float[] curSplinePoint;//记录每一个细分为Duaration的路径长度
	public SplineController spline;
	 [HideInInspector]
	public float sForSpline;//保持路径长度稳定
	[HideInInspector]
	public float curSForSpline;//当前规范好的路径长度,方便计算相对位置
	[HideInInspector]
	public int index;
	[HideInInspector]
	public Vector3 curPosition;
	public KeepKind keepKind = KeepKind.SPLINE;

	// Use this for initialization
	void Awake () {
		Init();
	}

	public void Init()
	{
		spline.Setup(false);
		sForSpline = 0;
		curSForSpline = 0;
		curSplinePoint = new float[splinePointCount];
		index = 0;
		for (int i = 0; i < splinePointCount; i++) {
			if (i != 0) {
				
				// Segment i is the chord from sample i-1 to sample i; with 4 points, segment 2
				// spans parameter 1/3 to 2/3. Entry 0 stays zero, so the first lookup always
				// steps past it.
				curSplinePoint [i] = Vector3.Distance (spline.getPoint ((1f / (splinePointCount - 1)) * i), spline.getPoint ((1f / (splinePointCount - 1)) * (i - 1)));
				sForSpline += curSplinePoint [i];

			} else {
				curSplinePoint [i] = 0;
			}
		}
	}

	Vector3 GetPositionKeepSpline(float curS)
	{
		while(index < splinePointCount)
		{
			if(curSForSpline + curSplinePoint[index] > curS)
			{
				// Fraction of segment index already covered, scaled to parameter space. Example: 5
				// points, index 2, curSForSpline 10, segment length 5, curS 12 gives 0.4, then
				// 0.1, so the parameter is 0.25 + 0.1 = 0.35.
				float tempDis = (curS - curSForSpline) / curSplinePoint[index];//记录尚未规范好前的路径长度
			/**计算相对位置**/
				tempDis = (1f /(splinePointCount - 1))  * tempDis ;
				curPosition = spline.getPoint((1.0f /(splinePointCount - 1)) * (index-1) + tempDis);
				break;
			}
			else//否则检测下一段细分
			{
				while(true)
				{
					if(index > splinePointCount - 1)
					{
						// Once the distance passes the total length, the end of the spline is
						// returned.
						curPosition = spline.getPoint(spline.Duration);
						return curPosition;//是否已经到了最后
					}
					
					if(curSForSpline + curSplinePoint[index] > curS)
						break;//已经到了，跳出循环，回到开始，去处理那段
					
					// The cursor only moves forward, so a smaller distance on a later call stays
					// in the current segment.
					curSForSpline += curSplinePoint[index];
					index++;
				}
			}
		}

		return curPosition;
	}

	Vector3 GetPositionKeepSpeed(float curS)
	{
		while(index < splinePointCount)
		{
			if(curSForSpline + curSplinePoint[index] > curS)
			{
				float tempDis = (curS - curSForSpline);

				// Steps tempDis units along segment index, the straight line from sample index-1
				// toward sample index, so the speed is even but the point follows chords rather
				// than the curve.
				curPosition = Vector3.Normalize(spline.getPoint((1.0f /(splinePointCount - 1)) * index) - spline.getPoint((1.0f /(splinePointCount - 1)) * (index-1))) * tempDis + spline.getPoint((1.0f /(splinePointCount - 1)) * (index-1));
				break;
			}
			else//否则检测下一段细分
			{
				while(true)
				{
					if(index > splinePointCount - 1)
					{
						curPosition = spline.getPoint(spline.Duration);
						return curPosition;//是否已经到了最后
					}
					
					if(curSForSpline + curSplinePoint[index] > curS)
						break;//已经到了，跳出循环，回到开始，去处理那段
					
					curSForSpline += curSplinePoint[index];
					index++;
				}
			}//else
			
		}
		
		return curPosition;
	}


	public Vector3 GetPositionWithSpeedAndTime(float speed, float time)
	{
		switch (keepKind) {
		case KeepKind.NONE :
		{
			// Setting the duration to the total length lets time be passed straight to the spline;
			// speed is ignored here.
			spline.Duration = sForSpline;
			return spline.getPointAtTime(time);
		}
		case KeepKind.SPEED :
		{
			return GetPositionKeepSpeed(speed*time);
		}
		case KeepKind.SPLINE :
		{
			return GetPositionKeepSpline(speed*time);
		}
		// An unknown kind logs an error, pauses the editor and returns the start point.
		default : Debug.LogError("please check your KeepKind, is wrong");Debug.Break(); return spline.getPointAtTime(0);
		}
	}

	public Vector3 GetPositionWithDistance(float distance)
	{
		switch (keepKind) {
		case KeepKind.SPEED :
		{
			return GetPositionKeepSpeed(distance);
		}
		case KeepKind.SPLINE :
		{
			return GetPositionKeepSpline(distance);
		}
		// There is no NONE case, so NONE also lands here.
		default : Debug.LogError("please check your KeepKind, is wrong");Debug.Break(); return spline.getPointAtTime(0);
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Time.time is used as the distance, which gives one unit per second in the keep-speed
		// mode whatever keepKind is set.
		transform.position = GetPositionKeepSpeed(Time.time);


	}
}
