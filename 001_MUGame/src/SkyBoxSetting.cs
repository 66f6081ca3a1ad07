/*
 * Holds sky settings as an asset, pushes them into SkyMaterial's shader properties and computes
 * the scattering coefficients the shader reads. SetupSkyBox does the full upload. It makes
 * SkyMaterial the scene skybox, binds the sun transform (and the eclipse transform when
 * EclipseScene is on), then writes every constant. SetSunPosition, DayNightCheck, SetWaveLength
 * and CloudUpdate later refresh parts of that state. The sun transform found by SetupSkyBox is
 * shared, so SetupSkyBox must run before the sun-position and night methods. Property setters
 * write through to the material, some only when the value changes or clouds are on.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "天气系统/添加天空盒")]
public class SkyBoxSetting : ScriptableObject {
	public Material SkyMaterial;

	public float Altitude = 0f;

	public float Longitude;

	public bool staticSun;

	[SerializeField]
	private float sunsetPower;
	public float SunsetPower {
		get {
			return sunsetPower;
		}
		set {
			sunsetPower = value;
			// Writes straight to SkyMaterial, so the material must be assigned before this
			// property is set.
			SkyMaterial.SetFloat ("_SunsetPower", sunsetPower);
		}
	}
	#region 星星
	public Cubemap StarField;
	#endregion

	#region 月球夜晚
	public bool MoonNight;
	#endregion

	#region 月食
	public bool EclipseScene = false;
	#endregion
	#region 拖尾
	[SerializeField]
	private float moveX = 0;
	public float MoveX {
		get {
			return moveX;
		}
		set {
			moveX = value;
			// The value is always stored but only reaches the shader while clouds are on;
			// SetupSkyBox re-sends it when clouds are enabled.
			if (SkyMaterial != null && cloudy){
			SkyMaterial.SetFloat ("_MoveX", MoveX);
			}
		}

	}
	#endregion
	[SerializeField]
	private bool cloudy = false;

	public bool RealCloudy {

		get {
			// Reading this property also syncs the REALCLOUD keyword with the stored flag, so the
			// plain read in SetupSkyBox switches the cloud shader path on or off.
			if (cloudy) {
				SkyMaterial.EnableKeyword ("REALCLOUD");
			} else {
				SkyMaterial.DisableKeyword ("REALCLOUD");
			}
			return cloudy;
		}
		set {
			cloudy = value;
			if (cloudy) {
				SkyMaterial.EnableKeyword ("REALCLOUD");
			} else {
				SkyMaterial.DisableKeyword ("REALCLOUD");
			}
		}

	}


	/// <summary>
	/// Per-channel R, G, B values: BetaRay scales them by 1E-9 and BetaMie uses them as stored.
	/// Change them through SetLambdaValue, then call SetWaveLength to resend the coefficients.
	/// </summary>
	private Vector3 lambda = new Vector3 (650, 570, 475);
	private Vector3 K = new Vector3 (686, 678, 666);

	public float nightTime;


	/// <summary>
	/// Moves day → nightBegin → night, and night → nightEnd → day, inside DayNightCheck. The Night
	/// methods replace the Begin and End values within the same call.
	/// </summary>
	[HideInInspector]

	public DayNightState curDayNightState = DayNightState.day;

	/// <summary>
	/// Bound in SetupSkyBox and read by SetSunPosition, SetSunPositionByDegree and NightStart, so
	/// those methods need SetupSkyBox to have found a sun first.
	/// </summary>
	private Transform sunTrans;
	private Transform eclipseTrans;


	public float Kr = 8.4f;
	public float MieCoeff = 1f;

	private Vector3 sun_v3 = Vector3.zero;
	private Vector3 sun2_v3 = Vector3.zero;

	const float SkyLuminance = 2f;
	const float Turbidity = 1.3f;

	public float SunDiskSize = 250f;

	# region 眨眼(让星星闪烁)
	public float blinkSpeed;
	private float scintRot = 0;
	#endregion

	private const float pi = 3.1415927f;
	private const float SkyCoeff = 2000f;

	private const float Km = 1.25f;
	private const float RayCoeff = 1.43f;

	private const float g = 0.75f;

	private const float n = 1.0003f;
	private const float pn = 0.035f;
	
	private const float N = 2.545E+25f;

	private Vector3 Br;
	private Vector3 Bm;


	/// <summary>
	/// Maps the hour (0 to 24) to a degree offset added to the moon-night sun path. It is linear by
	/// default, giving 0 at hour 0 and 3 at hour 24.
	/// </summary>
	[HideInInspector]
	public AnimationCurve SunInitDegree = AnimationCurve.Linear (0f, 0f, 24f, 3f);
	/// <summary>
	/// Evaluated at the current hour into _MoonAlpha, only when MoonNight is on.
	/// </summary>
	[HideInInspector]
	public AnimationCurve MoonAlpha = AnimationCurve.Linear (0f, 0f, 24f, 3f);

	[SerializeField]
	private float isEclispe = 0;

	public float RunTimeOpenEclispe {
		get {
			return isEclispe;
		}
		set {
			isEclispe = value;
			// Any non-positive value is sent as 0, so negatives act as eclipse off while the field
			// keeps the raw value.
			if (isEclispe > 0) {
				SkyMaterial.SetFloat ("_isEclipse", isEclispe);
			} else {
				SkyMaterial.SetFloat ("_isEclipse", 0f);
			}
		}
	}

	// 月食角度
	public float Longitude2;

	//扰动云层
	/// <summary>
	/// 是否开启动画
	/// </summary>
	[HideInInspector]
	public bool cloudyDynamic = false;
	[HideInInspector]
	public Cubemap cloudTex;
	[HideInInspector]
	public float animationSpeed;



	[SerializeField]
	private Color sunsetColor = Color.gray;
	[HideInInspector]
	public Color SunsetColor {
		get {
			return sunsetColor;
		}

		set {
			sunsetColor = value;
			// While an eclipse is active the colour is stored but not sent; SetupSkyBox sends the
			// stored colour regardless.
			if (RunTimeOpenEclispe <= 0) {
				SkyMaterial.SetColor ("_SunsetColor", sunsetColor);
			}
		}
	}

	[HideInInspector]
	private float sunIntensity = 1f;



	public float SunIntensity {

		get {

			return sunIntensity;
		}

		set {

			// Skips the material write when the value is unchanged. When SkyMaterial is missing
			// the field still updates but nothing is sent.
			if (value != sunIntensity) {
				sunIntensity = value;

				if (SkyMaterial != null) {
					SkyMaterial.SetFloat ("_SunIntensity", sunIntensity);
				}
			}
		}
	}




	[HideInInspector]
	private float skyDarkness = 1f;
	public float SkyDarkness {

		get {
			return skyDarkness;
		}

		set {

			if (skyDarkness != value) {
				skyDarkness = value;
				SkyMaterial.SetFloat ("_SkyDarkness", SkyDarkness);
			}
		}
	}
	/// <summary>
	/// Starts at -1, so the first assignment of any non-negative value passes the change check.
	/// </summary>
	[HideInInspector]
	private float starIntensity = -1f;


	public float StarIntensity {

		get {

			return starIntensity;
		}

		set {

			if (starIntensity != value) {
				starIntensity = value;

				// A change reaches the shader only at night; during the day the field updates
				// silently. The noise rotation advances only when the value changes, so twinkling
				// needs a new value each frame. For example, blinkSpeed 30 at 0.02 s per frame
				// adds 0.6 degrees on all three axes.
				if (curDayNightState == DayNightState.night) {
					if (starIntensity > 0 && blinkSpeed > 0f) {
						scintRot += blinkSpeed * Time.deltaTime;
						Quaternion rot = new Quaternion ();
						rot = Quaternion.Euler (scintRot, scintRot, scintRot);
						Matrix4x4 trans = new Matrix4x4 ();
						trans = Matrix4x4.TRS (Vector3.zero, rot, new Vector3 (1, 1, 1));
						SkyMaterial.SetMatrix ("_NoiseMatrix", trans);
					}
					SkyMaterial.SetFloat ("_StarIntensity", starIntensity);
				}
			}
		}
	}


	private float cloudExtinction = 1.0f;
	[HideInInspector]
	public float CloudExtinction {

		get {

			return cloudExtinction;
		}

		set {

			// The value is dropped entirely, not just left unsent, unless clouds are on and
			// SkyMaterial exists; EdgeColor and DarkColor follow the same rule.
			if (cloudExtinction != value && cloudy && SkyMaterial != null) {
				cloudExtinction = value;

				SkyMaterial.SetFloat ("_CloudExtinction", cloudExtinction);


			}
		}
	}
	private Color edgeColor = Color.white;
	[HideInInspector]
	public Color EdgeColor {

		get {

			return edgeColor;
		}

		set {

			if (value != edgeColor && cloudy && SkyMaterial != null) {
				edgeColor = value;

				SkyMaterial.SetColor ("_EdgeColor", edgeColor);
			}
		}
	}
	private Color darkColor = Color.black;
	[HideInInspector]
	public Color DarkColor {

		get {

			return darkColor;
		}

		set {

			if (value != darkColor && cloudy && SkyMaterial != null) {
				darkColor = value;

				SkyMaterial.SetColor ("_DarkColor", darkColor);
			}
		}
	}
	#region 设置方法
	/// <summary>
	/// Only stores the wavelengths; nothing reaches the shader until SetWaveLength or SetupSkyBox
	/// recomputes Br and Bm.
	/// </summary>
	public void SetLambdaValue(float R,float G,float B){
		lambda.x = R;
		lambda.y = G;
		lambda.z = B;
	}
	public Vector3 GetLambdaValue(){
		return lambda;
	}
	#endregion

	public void EclipseUpdate () {
	
	}
	/// <summary>
	/// Switches state only on an edge. A day state meeting the night condition calls NightStart,
	/// and night or nightBegin failing it calls NightEnd, so repeated calls in the same phase do
	/// nothing.
	/// </summary>
	public void DayNightCheck(float curTime){
		if (curTime < 24f - nightTime || curTime > nightTime) {
			if (curDayNightState == DayNightState.day) {
				curDayNightState = DayNightState.nightBegin;
				NightStart ();
			}
		} else {
			if (curDayNightState == DayNightState.night || curDayNightState ==DayNightState.nightBegin ) {
				curDayNightState = DayNightState.nightEnd;
				NightEnd ();
			}
		}
	}
	/// <summary>
	/// Maps the hour to the sun's pitch. At night the pitch is (curTime − nightTime) × 180 / (12 −
	/// nightTime) + degree; by day it is curTime × 180 / nightTime + degree. For example, nightTime
	/// 6, curTime 9 and degree 0 give 90 at night. In the other states the previous pitch is
	/// reused.
	/// </summary>
	void SetSunPositionByDegree(float curTime, float degree){
		if (curDayNightState == DayNightState.night) {
			sun_v3.x =  (curTime - nightTime) * 180 / (12 - nightTime) + degree;
		} else if (curDayNightState == DayNightState.day) {
			sun_v3.x = (curTime) * 180 / nightTime + degree;
		}
		sun_v3.y = Longitude;

		sunTrans.localEulerAngles = sun_v3;
				
		SkyMaterial.SetMatrix ("_SunMatrix", sunTrans.worldToLocalMatrix);
		SkyMaterial.SetVector ("_SunDir", -sunTrans.forward);
	}
	void UpdateMooonAlpha(float curTime){
		SkyMaterial.SetFloat ("_MoonAlpha",MoonAlpha.Evaluate (curTime));
	}
	/// <summary>
	/// Recomputes Mie, then Rayleigh, and sends the three combined terms; call this after
	/// SetLambdaValue or after MieCoeff changes.
	/// </summary>
	public void SetWaveLength(){
		BetaMie ();
		BetaRay ();

		// Everything is precomputed as much as possible.
		SkyMaterial.SetVector ("_Br2", Br * 2f);
		SkyMaterial.SetVector ("_Br", Br * RayCoeff);
		SkyMaterial.SetVector ("_Brm", Br * RayCoeff + Bm * MieCoeff);

	}
	public void SetSunPosition(float curTime){
		if (MoonNight) {
			SetSunPositionByDegree(curTime, SunInitDegree.Evaluate (curTime));
			UpdateMooonAlpha (curTime);
		} else {
			// Turns once per 24 hours, offset so that hour 6 gives pitch 0, hour 12 gives 90 and
			// hour 0 gives −90.
			sun_v3.x = curTime * 360 / 24f - 90f;
			sun_v3.y = Longitude;

			sunTrans.localEulerAngles = sun_v3;
			// The eclipse direction shares the sun's pitch and differs only in its yaw,
			// Longitude2.
			sun2_v3.x = sun_v3.x;

			// Directions are sent only in the day state, so at night the shader keeps the last
			// daytime direction.
			if (curDayNightState == DayNightState.day) {
				SkyMaterial.SetVector ("_SunDir", -sunTrans.forward);

				if (EclipseScene){
					sun2_v3.y = Longitude2;

					eclipseTrans.localEulerAngles = sun2_v3;

					SkyMaterial.SetVector ("_SunDir2", -eclipseTrans.forward);
				}
			}
		}
	}
	public void SetupSkyBox(float curTime){
		if (RenderSettings.skybox != SkyMaterial && SkyMaterial != null) {
			RenderSettings.skybox = SkyMaterial;
		}

		GameObject sun;
		// With staticSun, a missing sunDir object is created, so setup continues. Otherwise a
		// missing sun object ends setup before any shader property is written.
		if (staticSun) {
			sun = GameObject.Find ("sunDir");
			if (sun == null) {
				sun = new GameObject ("sunDir");
			}
			if (sun == null) {
				return;
			}
		} else {
			sun = GameObject.Find ("sun");
			if (sun == null) {
				return;
			}
		}

		sunTrans = sun.transform;
		if (EclipseScene) {
			var dir = GameObject.Find ("moonDir");
			if (dir == null) {
				dir = new GameObject ("moonDir");
			}
			eclipseTrans = dir.transform;
		}
		SetSunPosition (curTime);
		if (SkyMaterial != null) {
			if (MoonNight) {
				SkyMaterial.SetFloat ("_MoonNight", 1);

			} else {
				SkyMaterial.SetFloat ("_MoonNight", 0);
			}
			//扰动云层有关
			if (RealCloudy) {

				// Maps Longitude from −180..180 onto 0..1, since the factor is 1/360; for example,
				// Longitude 0 gives 0.5.
				SkyMaterial.SetFloat ("_Longitude", 0.0027777778f * (Longitude + 180));
				SkyMaterial.SetTexture ("_Cloud1", cloudTex);

				SkyMaterial.SetFloat ("_CloudExtinction", cloudExtinction);
				SkyMaterial.SetColor ("_EdgeColor", edgeColor);
				SkyMaterial.SetColor ("_DarkColor", darkColor);
				SkyMaterial.SetFloat ("_MoveX", MoveX);
			}

			BetaMie ();
			BetaRay ();

			// Everything is precomputed as much as possible.
			SkyMaterial.SetVector ("_Br2", Br * 2f);
			SkyMaterial.SetVector ("_Br", Br * RayCoeff);
			SkyMaterial.SetVector ("_Brm", Br * RayCoeff + Bm * MieCoeff);
			SkyMaterial.SetFloat ("_Altitude", Altitude);

			SkyMaterial.SetFloat ("_SunDiskSize", SunDiskSize);


			SkyMaterial.SetVector ("_Bm", Bm * MieCoeff);

			SkyMaterial.SetFloat ("_Kr", Kr);
			SkyMaterial.SetFloat ("_Km", Km);

			SkyMaterial.SetFloat ("_pi", pi);

			SkyMaterial.SetVector ("_mieG", GetMieG ());
			SkyMaterial.SetFloat ("_pi316", pi316 ());
			SkyMaterial.SetFloat ("_pi14", pi14 ());

			// Gradient settings
			SkyMaterial.SetFloat ("_SunsetPower", sunsetPower);

			// Other settings
			SkyMaterial.SetFloat ("_SunIntensity", sunIntensity);
			SkyMaterial.SetVector ("_SunDir", -sunTrans.forward);
			SkyMaterial.SetFloat ("_SkyLuminance", SkyLuminance);
			SkyMaterial.SetColor ("_SunsetColor", sunsetColor);
			SkyMaterial.SetFloat ("_SkyDarkness", SkyDarkness);


			SkyMaterial.SetTexture ("_StarField", StarField);

			// Set globally, so it reaches every shader reading _ReduceGlowCoeff; NightStart lowers
			// it to 0.2 and NightEnd restores 1.
			Shader.SetGlobalFloat ("_ReduceGlowCoeff", 1.0f);
		}

	}
	void NightStart(){
		curDayNightState = DayNightState.night;
		SkyMaterial.SetFloat ("_isNight", 1f);
		SkyMaterial.SetMatrix ("_SunMatrix", sunTrans.worldToLocalMatrix);
		Shader.SetGlobalFloat ("_ReduceGlowCoeff", 0.2f);
	}
	void NightEnd(){
		curDayNightState = DayNightState.day;
		SkyMaterial.SetFloat ("_isNight", 0f);
		Shader.SetGlobalFloat ("_ReduceGlowCoeff", 1.0f);
	}
	void BetaRay ()
	{
		// Treats lambda as nanometres and converts it to metres. It then applies the Rayleigh
		// coefficient with refractive index n, depolarisation pn and molecular density N, scaled
		// by SkyCoeff. The λ⁻⁴ term makes the 475 channel the largest.
		Vector3 lambdaNM = lambda * 1E-9f;

		Br.x = 8f * Mathf.Pow (pi, 3.0f) * Mathf.Pow (Mathf.Pow (n, 2.0f) - 1f, 2.0f) * (6.0f + 3.0f * pn) / (3.0f * N * Mathf.Pow (lambdaNM.x, 4.0f) * (6.0f - 7.0f * pn)) * SkyCoeff;
		Br.y = 8f * Mathf.Pow (pi, 3.0f) * Mathf.Pow (Mathf.Pow (n, 2.0f) - 1f, 2.0f) * (6.0f + 3.0f * pn) / (3.0f * N * Mathf.Pow (lambdaNM.y, 4.0f) * (6.0f - 7.0f * pn)) * SkyCoeff;
		Br.z = 8f * Mathf.Pow (pi, 3.0f) * Mathf.Pow (Mathf.Pow (n, 2.0f) - 1f, 2.0f) * (6.0f + 3.0f * pn) / (3.0f * N * Mathf.Pow (lambdaNM.z, 4.0f) * (6.0f - 7.0f * pn)) * SkyCoeff;
	}
	void BetaMie ()
	{
		// Works on lambda as stored, then replaces each channel with its reciprocal, so a larger K
		// or a shorter wavelength yields a smaller Bm.
		float c = 2.6f;

		Bm.x = 434.0f * c * pi * Mathf.Pow ((2.0f * pi) / lambda.x, 2.0f) * K.x;
		Bm.y = 434.0f * c * pi * Mathf.Pow ((2.0f * pi) / lambda.y, 2.0f) * K.y;
		Bm.z = 434.0f * c * pi * Mathf.Pow ((2.0f * pi) / lambda.z, 2.0f) * K.z;

		Bm.x = Mathf.Pow (Bm.x, -1.0f);
		Bm.y = Mathf.Pow (Bm.y, -1.0f);
		Bm.z = Mathf.Pow (Bm.z, -1.0f);
	}

	public void CloudUpdate(){
		if (cloudy && cloudyDynamic) {
			 
			// Clouds scroll by animationSpeed × deltaTime and wrap to 0 at 180. For example, speed
			// 10 at 0.02 s per frame adds 0.2 per frame and wraps after 900 frames.
			MoveX += animationSpeed * Time.deltaTime;
			if (MoveX >= 180) {
				MoveX = 0;
			}
			SkyMaterial.SetFloat ("_MoveX", MoveX);
		} 

	}

	#region 夜空星星实现NightSky
	/// <summary>
	/// Mie散射相位函数参数
	/// </summary>
	/// <returns></returns>
	private Vector3 GetMieG ()
	{
		// Henyey-Greenstein phase terms; with g 0.75 this gives (0.4375, 1.5625, 1.5).
		return new Vector3 (1.0f - g * g, 1.0f + g * g, 2.0f * g);
	}

	/// <summary>
	/// 3/(16pi)
	/// </summary>
	/// <returns></returns>
	private float pi316 ()
	{
		// Rayleigh phase constant, about 0.0597.
		return 3.0f / (16.0f * pi);
	}

	/// <summary>
	/// 1/4pi
	/// </summary>
	/// <returns></returns>
	private float pi14 ()
	{
		// About 0.0796.
		return 1f / (4.0f * pi);
	}
	#endregion

	/// <summary>
	/// nightBegin and nightEnd exist only inside DayNightCheck, before the Night methods replace
	/// them with night and day.
	/// </summary>
	public enum DayNightState{
		day = 0,		//白天
		nightBegin,	//进入夜晚
		night,	//夜晚
		nightEnd	//夜晚结束
	}
}
