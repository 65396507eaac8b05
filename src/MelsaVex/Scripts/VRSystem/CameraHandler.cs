/*
 * Drives the camera for whatever the main actor controls: either a third-person follow camera, or
 * an interior camera parented to its target. Each frame, Update calls HandleCameraType to copy
 * offsets and field of view from the main actor and to pick height, distance and damping for its
 * controllable type. Update also toggles blur from the general lock flag and, in VR mode, points
 * the Cardboard head and stereo controller at the actor. FixedUpdate then uses those values to
 * place the camera behind the target with damped yaw and height. The target comes in through the
 * CameraTarget setter, which also decides parenting.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace MelsaVex.VRSystem
{
    public class CameraHandler : MonoBehaviour
    {
        public static CameraHandler Singleton = null;

        // PRIVATES
        Transform cameraTarget;

        /// <summary>
        /// Starting values before any type is chosen; minHeight starts at zero. HandleCameraType
        /// overwrites them to match the actor's type.
        /// </summary>
        float maxHeight = 2.0f;
        float height = 1.0f;
        float distance = 7.0f;

        float heightDamping = 9.0f;
        float rotationDamping = 9.0f;

        Vector3 actualRotation = Vector3.zero;

        private float minHeight;

        private float lateralDistance;

        private bool rotationAllowed;

        private BlurOptimized blurOptimized;

        public bool useMainFocusTransform = false;

        private CardboardHead carboardHead;
        private StereoController stereoController;
        private Camera cameraHandler_Left;

        public bool interiorCamera = false;

        public Vector3 positionOffset = Vector3.zero;
        public Vector3 lookAtOffset = Vector3.zero;

        // cameras probably need offset
        public Vector3 lookAtExtraOffset = Vector3.zero;
        // put here the offset of the camera to do extra and regeneable offset

        // extra rotation of the camera positions
        Vector3 extraRotationTarget = Vector3.zero;
        Vector3 extraRotationActual = Vector3.zero;

        void Start()
        {
            Singleton = this;

            blurOptimized = gameObject.GetComponent<BlurOptimized>();

            LoadVR();
        }

        public Transform CameraTarget
        {
            // Interior mode needs an active target. In that case the camera becomes the target's
            // child at zero local position and rotation, with a 0.03 near plane. In every other
            // case the camera is detached.
            set
            {
                cameraTarget = value;
                if ((interiorCamera == true) && (value) && (value.gameObject.activeSelf == true))
                {
                    transform.parent = value;
                    transform.localPosition = Vector3.zero;
                    transform.localRotation = Quaternion.identity;
                    GetComponent<Camera>().nearClipPlane = 0.03f;
                }
                else
                {
                    transform.parent = null;
                }
            }
        }

        /// <summary>
        /// Runs only with VR enabled, so the Cardboard references and CameraHandler_Left stay null
        /// otherwise. A child named "CameraHandler Left" must exist in VR mode.
        /// </summary>
        private void LoadVR()
        {
            if (GeneralConfig.VR_ENABLED == true)
            {
                carboardHead = gameObject.GetComponent<CardboardHead>();
                stereoController = gameObject.GetComponent<StereoController>();
                cameraHandler_Left = SystemFunctions.GetTransformInChildsByName(transform, "CameraHandler Left").GetComponent<Camera>();
            }
        }

        public Camera CameraHandler_Left
        {
            get
            {
                return cameraHandler_Left;
            }
        }

        /// <summary>
        /// Repeated every frame so the VR head and stereo focus follow the current main actor. It
        /// uses the actor's main focus transform when useMainFocusTransform is set.
        /// </summary>
        private void UpdateVR()
        {
            if (GeneralConfig.VR_ENABLED == true)
            {
                if (TotalHandler.Singleton)
                {
                    if (TotalHandler.Singleton.MainActor != null)
                    {
                        if (useMainFocusTransform)
                        {
                            carboardHead.target = TotalHandler.Singleton.MainActor.GetMainFocus();
                            stereoController.centerOfInterest = TotalHandler.Singleton.MainActor.GetMainFocus();
                        }
                        else
                        {
                            carboardHead.target = TotalHandler.Singleton.MainActor.transform;
                            stereoController.centerOfInterest = TotalHandler.Singleton.MainActor.transform;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Types not listed keep their previous values. Setting minHeight equal to maxHeight pins
        /// the height, because FixedUpdate clamps height into that range.
        /// </summary>
        void HandleCameraType()
        {
            if (TotalHandler.Singleton)
            {
                if (TotalHandler.Singleton.MainActor != null)
                {
                    positionOffset = TotalHandler.Singleton.MainActor.cameraPositionOffset;
                    lookAtOffset = TotalHandler.Singleton.MainActor.cameraLookAtOffset;

                    lookAtExtraOffset = TotalHandler.Singleton.MainActor.cameraLookAtExtraOffset;

                    GetComponent<Camera>().fieldOfView = TotalHandler.Singleton.MainActor.cameraFOV;

                    switch (TotalHandler.Singleton.MainActor.controllableType)
                    {
                        case SystemEnums.cControllableType.human:
                            if (HumanType.Singleton.GetWeaponInHands())
                            {
                                minHeight = 1.5f;
                                maxHeight = 1.5f;

                                distance = 1.5f;
                                // A damping of 999 pushes the height lerp factor above 1, and
                                // Mathf.Lerp clamps it to 1, so the height snaps instead of
                                // easing.
                                heightDamping = 999;
                                rotationDamping = MainDefines.CAMERA_ROTATION_SPEED_ARMED;

                                lateralDistance = 0.0f;

                                GetComponent<Camera>().nearClipPlane = 0.1f;
                            }
                            else
                            {
                                minHeight = 1.5f;
                                maxHeight = 1.5f;

                                distance = 1.5f;
                                heightDamping = 999;

                                // Unarmed humans rotate with damping 40 in VR mode; otherwise the
                                // normal rotation speed constant applies.
                                if (GeneralConfig.VR_ENABLED == true)
                                {
                                    rotationDamping = 40.0f;
                                }
                                else
                                {
                                    rotationDamping = MainDefines.CAMERA_ROTATION_SPEED_NORMAL;
                                }

                                lateralDistance = 0.0f;

                                GetComponent<Camera>().nearClipPlane = 0.1f;
                            }
                            break;
                        // Land and air vehicles share the same settings: fixed height 1.5,
                        // distance 4.5 and rotation damping 4.
                        case SystemEnums.cControllableType.landDrivable:
                            minHeight = 1.5f;
                            maxHeight = 1.5f;

                            distance = 4.5f;
                            heightDamping = 9.0f;
                            rotationDamping = 4.0f;

                            lateralDistance = 0.0f;

                            GetComponent<Camera>().nearClipPlane = 0.1f;
                            break;
                        case SystemEnums.cControllableType.airDrivable:
                            minHeight = 1.5f;
                            maxHeight = 1.5f;

                            distance = 4.5f;
                            heightDamping = 9.0f;
                            rotationDamping = 4.0f;

                            lateralDistance = 0.0f;

                            GetComponent<Camera>().nearClipPlane = 0.1f;
                            break;
                        // Sea vehicles keep a height range of 0 to 2 instead of a fixed height,
                        // and sit 7 behind the target.
                        case SystemEnums.cControllableType.seaDrivable:
                            minHeight = 0.0f;
                            maxHeight = 2.0f;

                            distance = 7.0f;
                            heightDamping = 9.0f;
                            rotationDamping = 9.0f;

                            lateralDistance = 0.0f;

                            GetComponent<Camera>().nearClipPlane = 0.1f;
                            break;
                    }
                }
            }
        }



        void Update()
        {
            if (cameraTarget)
            {
                HandleCameraType();
            }

            // blurOptimized comes from GetComponent in Start, so a BlurOptimized component is
            // required whenever VR is off.
            if (GeneralConfig.VR_ENABLED == false)
            {
                blurOptimized.enabled = SystemDefines.WE_ARE_ON_GENERAL_LOCK;
            }

            UpdateVR();
        }

        /// <summary>
        /// Placement happens here, after Update has chosen the per-type values. Inside FixedUpdate,
        /// Time.deltaTime returns the fixed step, so damping applies per physics step.
        /// </summary>
        public virtual void FixedUpdate()
        {
            if (TotalHandler.Singleton)
            {
                if (TotalHandler.Singleton.MainActor != null)
                {
                    // Non-interior cameras are detached on every step, which undoes any parenting.
                    // Interior cameras are left alone and simply ride their parent.
                    if (interiorCamera == false)
                    {
                        transform.parent = null;
                    }

                    // Early out if we don't have a target
                    if (cameraTarget)
                    {
                        if (interiorCamera == false)
                        {
                            if (rotationAllowed == true)
                            {
                                float h = Input.GetAxis("Horizontal");
                                extraRotationTarget.y = 90.0f * h;

                                // smoothly interpolates between current rot and the setted rot
                                extraRotationActual = Vector3.Lerp(extraRotationActual, extraRotationTarget, 1.0f * Time.deltaTime);

                                actualRotation = actualRotation + new Vector3(0.0f, Input.GetAxis("MovementTouchpad_X"), 0.0f);
                            }

                            // Clamps the height offset into the current type's range. For example,
                            // the default 1.0 becomes 1.5 for a human, whose range is 1.5 to 1.5.
                            if (height > maxHeight)
                            {
                                height = maxHeight;
                            }

                            if (height < minHeight)
                            {
                                height = minHeight;
                            }

                            // Example with a 0.02 second fixed step: rotationDamping 4 gives a
                            // lerp factor of 0.08, so yaw closes 8% of the gap to the target's yaw
                            // each step. A damping of 999 saturates at 1 and snaps.
                            if (cameraTarget)
                            {
                                // Aprox Direccion de la camara
                                float wantedRotationAngle = cameraTarget.eulerAngles.y;
                                // Altura de la camara
                                float wantedHeight = cameraTarget.position.y + height;

                                // Posicion y Direccion actual de la camara
                                float currentRotationAngle = transform.eulerAngles.y;
                                // The current height includes positionOffset.y, so the damped
                                // height moves from that shifted value toward target height plus
                                // height.
                                float currentHeight = transform.position.y + positionOffset.y;

                                // Damp the rotation around the y-axis
                                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

                                // Damp the height
                                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

                                // Convert the angle into a rotation
                                Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

                                // Set the position of the camera on the x-z plane to:
                                // distance meters behind the target

                                // center the camera mio
                                transform.position = cameraTarget.position + positionOffset;
                                // Moves back along the damped yaw by distance. A target at the
                                // origin with yaw 0, zero offset and distance 4.5 puts the camera
                                // at x 0, z -4.5. The y set here is replaced by the damped height
                                // just after.
                                transform.position -= currentRotation * Vector3.forward * distance;
                                // lateralDistance is added along world right and does not turn
                                // with the camera; each of the four types sets it to 0.
                                transform.position += lateralDistance * Vector3.right;

                                // Set the height of the camera
                                transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

                                // Always look at the target
                                transform.LookAt(cameraTarget.position + lookAtOffset + lookAtExtraOffset);
                            }
                        }
                    }
                }
            }
        }
    }
}
