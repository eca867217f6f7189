using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Library2D {
    public abstract class CircleCollidable {
        // Calculate the New Velocities. That = the other object colliding with this object
        public abstract void CalculateNewVel(CircleCollidable That);

        private Vector2 _center = Vector2.Zero;
        public Vector2 Center {
            get {
                return new Vector2(_center.X, _center.Y);
            }
            set {
                _center = value;
            }
        }

        private float _radius = 1;
        public float Radius {
            get {
                return _radius;
            }
            set {
                _radius = value;
            }
        }

        private Vector2 _velocity = Vector2.Zero;
        public Vector2 Velocity {
            get {
                return new Vector2(_velocity.X, _velocity.Y);
            }
            set {
                _velocity = value;
            }
        }

        private Vector2 _attemptedMotion = Vector2.Zero;
        public Vector2 AttemptedMotion
        {
            get { return new Vector2(_attemptedMotion.X, _attemptedMotion.Y); }
            set { _attemptedMotion = value; }
        }

        // Central routines

        public abstract void Draw(Rectangle drawArea, SpriteBatch sb, GameTime time);
        
        public virtual bool isCollidingWith(CircleCollidable that) {
            float distance = (that.Center - Center).Length();
            float radiiSum = Radius + that.Radius;
            // Touching circles, where the distance equals the sum of the radii, count as
            // colliding.
            return (distance <= radiiSum);
        }

        /// <summary>
        /// Moves the Collidable one step and handles the resulting collisions
        /// </summary>
        /// <param name="reboundCollidables">objects this one bounces off</param>
        /// <param name="those">other objects this one may collide with</param>
        /// <returns>whether motion is still left to apply</returns>
        public bool MoveAStep<RC, CC>(List<RC> reboundCollidables, List<CC> those) 
            where RC : ReboundCollidable
            where CC : CircleCollidable
        {
            // only move if there is motion to attempt
            if (AttemptedMotion.Length() > 0) {
                // Reached only when motion remains, so Normalize never sees a zero vector. A
                // remainder of (3,4), length 5, gives a step of (0.6,0.8) and leaves length 4, so
                // it takes five calls to finish.
                Vector2 AttemptedMotionMiniStep = AttemptedMotion;

                // use a unit vector to limit the speed.
                AttemptedMotionMiniStep.Normalize();

                // don't overshoot the attempted distance
                if (AttemptedMotionMiniStep.Length() > AttemptedMotion.Length()) {
                    // A remainder shorter than one unit, such as length 0.5, is taken whole. This
                    // way the final step lands exactly on the target.
                    AttemptedMotionMiniStep = AttemptedMotion;
                }

                // move the center
                Center += AttemptedMotionMiniStep;

                // update attemptedMotion
                AttemptedMotion -= AttemptedMotionMiniStep;
            }

            // After Moving check for Rebounds.
            // Rebound Collidables are not accounted in the collisions required return.
            foreach (ReboundCollidable rc in reboundCollidables) {
                // Rebounds run after the move and before the circle checks, so those checks see
                // the position as corrected by bounceOff.
                rc.bounceOff(this);
            }

            // Then check for the other Collisions

            // check for collisions with other CircleCollidables Objects
            foreach (CircleCollidable that in those) {
                // Without this skip an object would always collide with itself, because its
                // distance to itself is zero.
                if (that != this) {
                    // for collisions
                    if (this.isCollidingWith(that)) {
                        this.CalculateNewVel(that);
                    }
                }
            }

            // Return whether we need to re-apply the step or not.
            if (AttemptedMotion.Length() > 0) {
                // The caller keeps calling while this is true, one unit step at a time.
                return true;
            }
            return false;
        }

        public float distanceTo(CircleCollidable that)
        {
            float y = that.Center.Y - this.Center.Y;
            float x = that.Center.X - this.Center.X;

            return (float)Math.Sqrt((y * y) + (x * x));
        }       
    }
}
