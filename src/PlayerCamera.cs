/*
 * The camera follows a PlayerController in FixedUpdate using SmoothDamp, and it has two other
 * modes. FocusOnPosition and FocusOnPlayer switch it between following the player and easing
 * toward a fixed point with an optional zoom. A screen shake driven by iTween takes over the
 * transform, and while it runs both smoothing modes and the parallax updates stop. The attached
 * ParallaxBackground must be assigned through CurrentParallax before Setup. It receives the camera
 * position on every step once InitParallax has run.
 */
using LanteNo;
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    [Header("References")]
    [SerializeField]
    private PlayerController playerController;

    [Header("Tweakable attributes")]
    [SerializeField]
    private float verticalMovementThreshold;

    [SerializeField]
    private float horizontalPlayerDistanceFromCenter;

    [SerializeField]
    private float verticalPlayerDistanceFromCenter;

    [SerializeField]
    private float dumping;

    [SerializeField]
    private float minigameZoomFactor;

    [SerializeField]
    private float onDieShakeScreenAmount;
    [SerializeField]
    private float onDieShakeScreenDuration;

    private float currentCameraBaseHeight;
    private Vector3 currentCameraPosition;
    private float cameraZPosition;

    /// <summary>
    /// Each velocity belongs to one SmoothDamp target, so mixing them would carry momentum between
    /// axes. Grounded vertical motion uses currentCameraVelocity and airborne or centering motion
    /// uses currentCameraVelocityY.
    /// </summary>
    private float currentCameraVelocity;
    private float currentCameraVelocityX;
    private float currentCameraVelocityY;
    private float currentCameraZoomVelocity;

    [SerializeField]
    private float timeOnPlatformToUpdateBaseCamHeight = 1.0f;
    private float currenttimeOnPlatform;

    private Vector3 previousCameraPosition;
    private ParallaxBackground currentParallax;

    private Vector2 positionAfterCentering;
    private Vector2 cameraPositionBeforeCentering;
    private bool centerToPosition;
    private bool shaking;

    private Vector3 positionToCenter;
    private float originalCameraSize;
    private float currentCameraSize;
    private float targetCameraSize;
    private bool wasCenteredToPosition;

    private bool parallaxInited;

    public void Setup(PlayerController playerController)
    {
        // This sets the application-wide frame rate, not just the rate for this camera.
        Application.targetFrameRate = 60;

        parallaxInited = false;

        cameraZPosition = transform.position.z;

        this.playerController = playerController;

        currentCameraPosition = new Vector3(playerController.transform.position.x + horizontalPlayerDistanceFromCenter,
                                        playerController.transform.position.y + verticalPlayerDistanceFromCenter,
                                        transform.position.z);

        currentCameraBaseHeight = playerController.transform.position.y;

        transform.position = currentCameraPosition;

        currentCameraVelocity = 0;
        currentCameraVelocityX = 0;
        currentCameraVelocityY = 0;
        currentCameraZoomVelocity = 0;

        previousCameraPosition = currentCameraPosition;

        centerToPosition = false;

        originalCameraSize = GetComponent<Camera>().orthographicSize;
        currentCameraSize = originalCameraSize;
        targetCameraSize = originalCameraSize;

        shaking = false;

        // CurrentParallax is dereferenced here, so it must be set before Setup.
        currentParallax.InitialReferencePosition = currentCameraPosition;

        // Parallax updates in FixedUpdate wait for this delayed call, which is found by method
        // name, so renaming InitParallax breaks it.
        Invoke("InitParallax", 1.5f);
    }

    private void InitParallax() 
    {
        parallaxInited = true;
        currentParallax.InitOriginalPositions();
    }

    private void FixedUpdate()
    {
        if (playerController)
        {
            // The camera has three modes: following the player, easing toward the focus point, or
            // doing nothing while iTween shakes the transform.
            if (!centerToPosition && !shaking)
            {
                previousCameraPosition = currentCameraPosition;

                if (playerController.IsGrounded)
                {
                    currenttimeOnPlatform += Time.fixedDeltaTime;

                    // When grounded, the base height snaps to the player's y if the player is
                    // outside the band or has been on a platform longer than the limit. For
                    // example, with base 0 and threshold 2, landing at y=3 makes the base 3. The
                    // timer only resets in the air, so after the limit the base tracks every
                    // grounded step.
                    if (playerController.transform.position.y > currentCameraBaseHeight + verticalMovementThreshold ||
                        playerController.transform.position.y < currentCameraBaseHeight - verticalMovementThreshold ||
                        currenttimeOnPlatform > timeOnPlatformToUpdateBaseCamHeight)
                    {
                        currentCameraBaseHeight = playerController.transform.position.y;
                    }

                    currentCameraPosition.y = Mathf.SmoothDamp(currentCameraPosition.y, playerController.transform.position.y + verticalPlayerDistanceFromCenter, ref currentCameraVelocity, dumping);
                }
                else
                {
                    currenttimeOnPlatform = 0;

                    if (playerController.transform.position.y > currentCameraBaseHeight + verticalMovementThreshold)
                    {
                        // If the player rises above the band while airborne, the camera aims
                        // threshold/2 below the player plus the offset; with threshold 2, offset 1
                        // and player y 5, the target is 5.
                        currentCameraPosition.y = Mathf.SmoothDamp(currentCameraPosition.y, playerController.transform.position.y - verticalMovementThreshold / 2 + verticalPlayerDistanceFromCenter, ref currentCameraVelocityY, dumping);
                    }
                    else if (playerController.transform.position.y < transform.position.y - verticalMovementThreshold)
                    {
                        // If the player falls more than the threshold below the camera, the camera
                        // chases with half the smoothTime so it catches up faster than it rises.
                        currentCameraPosition.y = Mathf.SmoothDamp(currentCameraPosition.y, playerController.transform.position.y - verticalMovementThreshold, ref currentCameraVelocityY, dumping/2.0f);
                    }
                    else if (transform.position.y > currentCameraBaseHeight || transform.position.y < currentCameraBaseHeight)
                    {
                        // Otherwise, while the camera's y differs from the base height, it eases
                        // back to the base height plus the offset.
                        currentCameraPosition.y = Mathf.SmoothDamp(currentCameraPosition.y, currentCameraBaseHeight + verticalPlayerDistanceFromCenter, ref currentCameraVelocityY, dumping);
                    }
                }

                currentCameraSize = Mathf.SmoothDamp(currentCameraSize, targetCameraSize, ref currentCameraZoomVelocity, dumping);
                // X starts smoothing from the actual transform position with a quarter of the
                // smoothTime, so horizontal following is much tighter than vertical.
                currentCameraPosition.x = Mathf.SmoothDamp(transform.position.x, playerController.transform.position.x + horizontalPlayerDistanceFromCenter, ref currentCameraVelocityX, dumping / 4);
                currentCameraPosition.z = cameraZPosition;

                transform.position = currentCameraPosition;
                GetComponent<Camera>().orthographicSize = currentCameraSize;
            }
            else if (!shaking)
            {
                currentCameraSize = Mathf.SmoothDamp(currentCameraSize, targetCameraSize, ref currentCameraZoomVelocity, dumping);

                currentCameraPosition.x = Mathf.SmoothDamp(currentCameraPosition.x, positionToCenter.x, ref currentCameraVelocityX, dumping);
                currentCameraPosition.y = Mathf.SmoothDamp(currentCameraPosition.y, positionToCenter.y, ref currentCameraVelocityY, dumping);

                previousCameraPosition = currentCameraPosition;
                currentCameraPosition.z = cameraZPosition;

                transform.position = currentCameraPosition;
                GetComponent<Camera>().orthographicSize = currentCameraSize;
            }

            if (currentParallax && !shaking)
            {
                // On the first step after FocusOnPlayer, the position is reset to the point stored
                // by FocusOnPosition, so following and parallax resume from there.
                if (!centerToPosition && wasCenteredToPosition)
                {
                    currentCameraPosition = cameraPositionBeforeCentering;
                    wasCenteredToPosition = false;
                }

                if (parallaxInited)
                {
                    currentParallax.UpdatePosition(currentCameraPosition);
                }
            }
        }
    }

    public void FocusOnPosition(Vector3 position, Vector2 positionAfterCentering, bool applyZoom = true)
    {
        if(applyZoom)
        {
            // For example, an original size of 5 with a factor of 0.6 zooms to 3; smaller factors
            // zoom in further.
            targetCameraSize = originalCameraSize * minigameZoomFactor;
        }

        cameraPositionBeforeCentering = position;

        positionToCenter = position;
        centerToPosition = true;
        // Zeroing the zoom velocity makes the size change start from rest instead of continuing a
        // previous zoom.
        currentCameraZoomVelocity = 0;
        this.positionAfterCentering = positionAfterCentering;
    }

    public void FocusOnPlayer()
    {
        centerToPosition = false;
        currentCameraZoomVelocity = 0;
        targetCameraSize = originalCameraSize;
        wasCenteredToPosition = true;
    }

    public void ShakeScreenOnPlayersDeath()
    {
        ShakeScreen(onDieShakeScreenAmount, onDieShakeScreenDuration);
    }

    private void ShakeScreen(float amount, float time)
    {
        // OnShakeEnded sets shaking back to false when the shake is over, so the camera follows and
        // updates the parallax again.
        shaking = true;

        // Any running tween on the camera is stopped first so two shakes do not stack.
        iTween.Stop(gameObject);

        // iTween calls OnShakeEnded by name through "oncomplete", so that method name must stay in
        // step with this string.
        iTween.ShakePosition(gameObject, iTween.Hash("amount", GetShakeDirection(amount),
            "time", time,
            "oncomplete", "OnShakeEnded",
            "oncompletetarget", gameObject));
    }

    private void OnShakeEnded() { shaking = false; }

    public void StopShaking()
    {
        iTween.Stop(gameObject);
    }

    private Vector3 GetShakeDirection(float amountToShake)
    {
        // The integer Random.Range excludes its upper bound, so this gives 0 to 3 and picks one of
        // four axis directions; for example, 2 gives (-amount, 0).
        int randDirection = UnityEngine.Random.Range(0, 4);

        float x = 0;
        float y = 0;

        if(randDirection == 0)
        {
            x = amountToShake;
            y = 0;
        }
        else if (randDirection == 1)
        {
            x = 0;
            y = amountToShake;
        }
        else if (randDirection == 2)
        {
            x = -amountToShake;
            y = 0;
        }
        else if (randDirection == 3)
        {
            x = 0;
            y = -amountToShake;
        }

        return new Vector3(x, y);
    }

    public ParallaxBackground CurrentParallax
    {
        get
        {
            return currentParallax;
        }
        set
        {
            currentParallax = value;
        }
    }
}
