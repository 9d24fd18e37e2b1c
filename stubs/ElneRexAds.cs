// Stand-in for the ad service: there are no ads here, so there is no banner to hide.
public static class ElneRexAds
{
    public static void Hide_Banner() { }
}
