namespace DeepExLink
{
    /// <summary>
    /// Size and angle limits for a template. No other code shown reads these fields.
    /// </summary>
    public class WallItemConstraints
    {
        public Vertex MaxDimensions;//form propety
        public Vertex MinDimensions;
        public ObjectRotation MinAngleStart;//indica l inclinazione minima in gradi verso il basso che deve avere il top o bottom line secondo le proiezioni
        public ObjectRotation MinAngleEnd;
    }
}
