/*
 * Counts frames over half-second windows of real time and writes the rate into a TextMesh on the
 * same object, if there is one. When Block is set, each Update busy-waits so that frames are
 * spaced at least 1/30 s of real time apart.
 */
using UnityEngine;

[AddComponentMenu("Util/FrameRateManager")]
public class FrameRateManager : MonoBehaviour
{
    double updateInterval = 0.5;
    float lastInterval;
    float frames = 0;
    float fps;
    double oldTime;
    double deltaTime;
	double curTime;
    TextMesh labelText;
    
    public bool Block = true;
    
    void Start()
    {   
		deltaTime = 1.0/30.0; 

        labelText = this.GetComponent(typeof(TextMesh)) as TextMesh;
    }
 
    void Update()
    {
        ++frames;
        float time = Time.realtimeSinceStartup;
 
        //Interval ended - update GUI text and start new interval
        if(time > lastInterval + updateInterval)
        {
            // For example, 15 frames over 0.5 s gives 30, shown as "30 fps".
            fps = frames / (time - lastInterval);
            if (labelText)
                labelText.text = string.Format("{0:00} fps",fps);

            frames = 0;
            lastInterval = time;
        }

		
		if (Block) {
			curTime = Time.realtimeSinceStartup;
			// oldTime starts at 0, so the first blocked frame does not wait.
			while (curTime - oldTime < deltaTime)
        		curTime = Time.realtimeSinceStartup;

			oldTime = Time.realtimeSinceStartup;
		}

    }
}
