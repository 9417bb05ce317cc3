/*
 * Entity holding plate dimensions b, h and t beside its inherited name, tag and transform.
 */
namespace DeepExLink
{
    public class BearingPlateDX : DeepExEntity
    {
        public double b, h, t;
    }
}
