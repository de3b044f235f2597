using UnityEngine;

public static class Randomizer
{
	//chooses a random integer between 0 and # of args-1
	//Pass in probabilities, they don't have to add up to 1
	public static int Choose(float[] probs) {
	    float total = 0;
	    
	    foreach (float elem in probs) {
	        total += elem;
	    }
	    
	    float randomPoint = Random.value * total;        

		//increment the probability each iteration and
		//return the first number that exceeds the randomPoint
		
	    for(int i = 0; i < probs.Length; i++) {

	        if (randomPoint < probs[i])
	            return i;
	        else
	           randomPoint -= probs[i];
	           
	    }

	    return probs.Length - 1;

	}

	public static float RadiusWithDeadzone(float range, float deadzone)
	{
		if(deadzone > range)
		{
			float temp = deadzone;
			deadzone = range;
			range = temp;
		}
		
		bool negative = Random.Range(0,2) == 1;
		
		float arf = Random.Range(deadzone, range);
		
		if(negative)
		   	arf *= -1;
		   
		return arf;
	}
}
