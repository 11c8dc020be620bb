/*
 * At start, builds a 3×3×3 grid of 27 createStageObject copies 2 units apart, spanning x -2.5 to
 * 1.5, y 0 to 4 and z 5 to 9, each parented to this object.
 */
using UnityEngine;

public class CreateStage : MonoBehaviour
{
	public GameObject createStageObject;

	void Start()
	{
		int col = 3;
		int height = 3;
		int depth = 3;

		float tempX = -2.5f;
		float tempY = 0;
		float tempZ = 5f;

		for(int c = 0; c < col; c++)
		{
			for(int h = 0; h < height; h++)
			{
				for(int d = 0; d < depth; d++)
				{
					Vector3 pos = new Vector3(tempX, tempY, tempZ);
					GameObject destructionPrefab = Instantiate(createStageObject, pos, transform.rotation) as GameObject;
					destructionPrefab.transform.parent = this.transform;
					tempZ += 2;
				}
				tempY += 2;
				// Z restarts at 5 for each new row, and Y restarts at 0 below for each new column.
				tempZ = 5f;
			}
			tempX += 2;
			tempY = 0;
		}
	}

	void Update()
	{

	}
}
