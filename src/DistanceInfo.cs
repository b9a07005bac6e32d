/*
 * Groups entities found at one distance; GetTarget returns the first that is not the source, or
 * null.
 */
using System.Collections.Generic;

public class DistanceInfo
{
	public List<BaseEntity> entities = new List<BaseEntity>();
	public float distance;

	public BaseEntity GetTarget(BaseEntity source)
	{
		for(int i = 0; i < entities.Count; i ++)
		{
			if(entities[i] != source)
			{
				return entities[i];
			}
		}

		return null;
	}
}
