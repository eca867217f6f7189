namespace Library2D {
    // Something a CircleCollidable bounces off after each step it moves
    public interface ReboundCollidable {
        /// <summary>
        /// Called for any circle; the implementer checks contact before moving it.
        /// </summary>
        void bounceOff(CircleCollidable that);
    }
}
