// The start: the first scene, the intro that OperatorScript plays (its thirteen cameras), then "Adapter" at 53 s.
using UnityEngine;

public static class IntroScene
{
	public const string Name = "Intro";

	public static void Build()
	{
		GameObject operatorObj = Make.Obj("Operator", null);
		OperatorScript op = operatorObj.AddComponent<OperatorScript>();

		// Its cameras cam0 to cam12.
		Camera[] cams = new Camera[13];
		for (int i = 0; i < cams.Length; i++)
		{
			cams[i] = Make.Obj("cam" + i, null).AddComponent<Camera>();
			typeof(OperatorScript).GetField("cam" + i).SetValue(op, cams[i]);
		}
		// The clips OperatorScript blends on its shots.
		Make.Clip(cams[9].gameObject, "FasdeOut", 1f);
		Make.Clip(cams[3].gameObject, "FadeIn", 1f);
		Make.Clip(cams[4].gameObject, "FadeIn", 1f);
		Make.Clip(cams[8].gameObject, "FasdeOut_1", 1f);

		// The resources-map sprite, switched on at 16.5 s.
		op.eff1 = Make.Obj("eff1", null);
		op.eff1.SetActive(false);
	}
}
