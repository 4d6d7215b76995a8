/*
 * Computes an orbiting camera position on a sphere of radius m_視点距離 around the origin from two
 * angles in degrees: _lensPosTheta turns around the vertical axis and _lensPosPhi sets the
 * elevation. Each call to カメラ座標 also updates cameraUpVector, so read that vector after the call.
 */
using Microsoft.Xna.Framework;
using System;
namespace torbelix
{
    class TmpCamera
    {
        Matrix m_単位行列 = Matrix.Identity;
        public float m_視点距離 = 10f;

        public Vector3 cameraUpVector = Vector3.Up;
        public float _lensPosTheta = 90f;
        public float _lensPosPhi = 0f;


        public TmpCamera()
        {
        }
        public Vector3 カメラ座標()
        {
            // C# % keeps the sign, so -450 becomes -90; the Abs test below therefore covers
            // negative angles too.
            _lensPosTheta %= 360f;
            _lensPosPhi %= 360f;
            // Between 90 and 270 degrees of elevation the camera has passed over a pole, so the up
            // vector is flipped to keep the view from suddenly turning over.
            if ((Math.Abs(_lensPosPhi) >= 90f) && (Math.Abs(_lensPosPhi) < 270f))
                cameraUpVector = Vector3.Down;
            else
                cameraUpVector = Vector3.Up;

            float theta = MathHelper.ToRadians(_lensPosTheta);
            float phi = MathHelper.ToRadians(_lensPosPhi);
            // Example: theta 90, phi 0 and distance 10 give about (0, 0, 10).
            Vector3 ret = new Vector3(
                (float)(m_視点距離 * Math.Cos(theta) * Math.Cos(phi)),
                (float)(m_視点距離 * Math.Sin(phi)),
                (float)(m_視点距離 * Math.Sin(theta) * Math.Cos(phi)));

            return ret;

        }
    }
}
