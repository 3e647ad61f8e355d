// Stand-in for the Playtomic analytics service: nothing is sent; a metric only logs its name.
using UnityEngine;

public static class Playtomic {
	public static void CustomMetric(string name){
		Debug.Log("metric " + name);
	}
}
