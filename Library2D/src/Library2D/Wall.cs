using Microsoft.Xna.Framework;

namespace Library2D {
    // A wall from A to B. Its open side is that of the normal (-(B-A).Y, (B-A).X).
    public class Wall : ReboundCollidable {
        private Vector2 _a;
        public Vector2 A {
            get { return _a; }
            set { _a = value; }
        }

        private Vector2 _b;
        public Vector2 B {
            get { return _b; }
            set { _b = value; }
        }

        public Wall(Vector2 a, Vector2 b) {
            _a = a;
            _b = b;
        }

        // Puts an overlapping circle back against the wall, rebounds its velocity and slides its motion
        public void bounceOff(CircleCollidable that) {
            Vector2 edge = B - A;
            Vector2 normal = new Vector2(-edge.Y, edge.X);

            // a circle behind the wall is left alone
            if (Vector2.Dot(that.Center - A, normal) < 0) {
                return;
            }

            // closest point of the segment, ends included
            float along = MathHelper.Clamp(Vector2.Dot(that.Center - A, edge) / edge.LengthSquared(), 0, 1);
            Vector2 closest = A + along * edge;
            Vector2 away = that.Center - closest;
            float distance = away.Length();
            // Exactly touching (distance == Radius) counts as clear.
            if (distance >= that.Radius) {
                return;
            }

            if (distance > 0) {
                away /= distance;
            } else {
                // Centre lies on the segment, so push out toward the open side.
                away = Vector2.Normalize(normal);
            }
            that.Center = closest + away * that.Radius;

            float velocityIn = Vector2.Dot(that.Velocity, away);
            if (velocityIn < 0) {
                // Only an inward velocity is reflected; (3, -5) against a floor facing +y becomes
                // (3, 5). A circle already leaving keeps its velocity.
                that.Velocity -= 2 * velocityIn * away;
            }

            float motionIn = Vector2.Dot(that.AttemptedMotion, away);
            if (motionIn < 0) {
                // Motion is not reflected; only its inward part is removed, so the rest of the
                // step slides along the wall.
                that.AttemptedMotion -= motionIn * away;
            }
        }
    }
}
