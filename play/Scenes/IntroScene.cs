// The start: the first scene, the intro that OperatorScript plays (its thirteen cameras), then "Adapter" at 53 s.
using UnityEngine;

public static class IntroScene
{
	public const string Name = "Intro";

	public static void Build()
	{
		GameObject operatorObj = Make.Obj("Operator", null);
		OperatorScript op = operatorObj.AddComponent<OperatorScript>();

		Camera[] cams = new Camera[13];
		for (int i = 0; i < 13; i++)
		{
			GameObject camObj = Make.Obj("cam" + i, null);
			cams[i] = camObj.AddComponent<Camera>();
		}
		// The clips OperatorScript blends on its shots.
		Make.Clip(cams[9].gameObject, "FasdeOut", 1f);
		Make.Clip(cams[3].gameObject, "FadeIn", 1f);
		Make.Clip(cams[4].gameObject, "FadeIn", 1f);
		Make.Clip(cams[8].gameObject, "FasdeOut_1", 1f);

		op.cam0 = cams[0];
		op.cam1 = cams[1];
		op.cam2 = cams[2];
		op.cam3 = cams[3];
		op.cam4 = cams[4];
		op.cam5 = cams[5];
		op.cam6 = cams[6];
		op.cam7 = cams[7];
		op.cam8 = cams[8];
		op.cam9 = cams[9];
		op.cam10 = cams[10];
		op.cam11 = cams[11];
		op.cam12 = cams[12];

		// The resources-map sprites; eff1 is switched on at 16.5 s.
		op.eff1 = Make.Obj("eff1", null);
		op.eff1.SetActive(false);
		op.eff2 = Make.Obj("eff2", null);
		op.eff2.SetActive(false);
		op.eff3 = Make.Obj("eff3", null);
		op.eff3.SetActive(false);
	}
}
