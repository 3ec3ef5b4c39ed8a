using UnityEngine;

//FPSController 컴포넌트가 없는 게임오브젝트에 해당 스크립트가 실행되면
//해당 게임 오브젝트의 인스펙터에 FPSController 컴포넌트를 자동으로 생성 시킨다.
//반대로, 해당 스크립트가 실행중인 게임오브젝트에서 수동으로 FPSController 컴포넌트가 제거되지 않게 해준다.
[RequireComponent(typeof(FPSController))]

public class FPSInputController : MonoBehaviour
{

    private GunHanddle gunHanddle;

    private FPSController FPSmotor;

    TouchScreenVal touchMove;
    TouchScreenVal touchAim;
    TouchScreenVal touchShoot;
    TouchScreenVal touchZoom;

    private void Start()
    {
        Application.targetFrameRate = 60;

        // Movement takes the left two thirds, width / 1.5, so a 1920-pixel-wide screen gives 0 to
        // 1280.
        touchMove = new TouchScreenVal(new Rect(0, 0, Screen.width/ 1.5f, Screen.height));
        touchAim = new TouchScreenVal(new Rect(Screen.width / 1.5f, 0, Screen.width, Screen.height));

        if (GameObject.Find("pause_menu") || GameObject.Find("game_over")|| GameObject.Find("level_up"))
            return;
    }

    private void Awake()
    {
        // RequireComponent keeps this component on the object.
        FPSmotor = GetComponent<FPSController>();
        gunHanddle = GetComponent<GunHanddle>();
    }
    private void Update()
    {
        // Find only sees active objects, so input stops just while one of these screens is
        // showing.
        if (GameObject.Find("pause_menu") || GameObject.Find("game_over") || GameObject.Find("level_up"))
            return;

        Vector2 touchMoveDirection = touchMove.OnDragDirection(true); //터치 이동 -> 이동하려는 방향 , 3인칭은 당기지 않음으로 씀
        FPSmotor.Aim(touchMoveDirection);

        Vector2 touchAimDirection = touchAim.OnTouchDirection(false); //터치 이동 -> 시점조정
        FPSmotor.Aim(touchAimDirection);
    }
}
