using System.Collections.Generic;
using UnityEngine;

namespace ZENVOVIK
{
	//curve through its points, one stretch between two points is 1000 units
	public class GenericSplineFunction
	{
		private const float STRETCH = 1000.0f;
		private List<Vector3> m_Points = new List<Vector3>();
		private float m_Position = 0;

		public void AddPoint(Vector3 point, bool lastPoint = false)
		{
			m_Points.Add(point);
		}

		public void Restart()
		{
			m_Position = 0;
		}

		//runs and starts again at the end
		public void Update(float amount)
		{
			m_Position += amount;
			if (m_Position >= Length)
			{
				m_Position = 0;
			}
		}

		//runs and stays at the end
		public void UpdateUntilEnd(float amount)
		{
			m_Position = Mathf.Clamp(m_Position + amount, 0, Length);
		}

		public Vector3 GetActualPoint()
		{
			int i = (int)Mathf.Clamp(m_Position / STRETCH, 0, m_Points.Count - 2);
			float t = Mathf.Clamp(m_Position / STRETCH - i, 0, 1);
			//smooth step between the two points
			return Vector3.Lerp(m_Points[i], m_Points[i + 1], t * t * (3 - 2 * t));
		}

		private float Length
		{
			get { return (m_Points.Count - 1) * STRETCH; }
		}
	}
}
