<?xml version="1.0" encoding="UTF-8"?>
<tileset name="items" tilewidth="128" tileheight="128" tilecount="16" columns="4">
 <image source="items.png" width="512" height="512"/>
 <tile id="0">
  <properties>
   <property name="PrefabName" value="Coin"/>
  </properties>
 </tile>
 <tile id="1">
  <properties>
   <property name="PrefabName" value="BronzeMedal"/>
  </properties>
 </tile>
 <tile id="2">
  <properties>
   <property name="PrefabName" value="GoldMedal"/>
  </properties>
 </tile>
 <tile id="3">
  <properties>
   <property name="PrefabName" value="Pictogram_SWIMMING"/>
  </properties>
 </tile>
 <tile id="4">
  <properties>
   <property name="ObstacleIndex" value="1"/>
  </properties>
 </tile>
 <tile id="5">
  <properties>
   <property name="ObstacleIndex" value="2"/>
  </properties>
 </tile>
 <tile id="8">
  <properties>
   <property name="PrefabName" value="Pictogram_TRIATHLON"/>
  </properties>
 </tile>
</tileset>
