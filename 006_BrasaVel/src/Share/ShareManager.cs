namespace BrasaVel.Share
{
}
